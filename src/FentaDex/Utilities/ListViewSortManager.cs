using System;
using System.Collections;
using System.Windows.Forms;

namespace FentaDex.Utilities
{
	/// <summary>
	/// Sorts a ListView by one column with the ListViewTextSort type given for that column.
	/// </summary>
	public class ListViewSortManager
	{
		private ListView m_list;
		private Type[] m_comparers;

		public ListViewSortManager(ListView list, Type[] comparers)
		{
			m_list = list;
			m_comparers = comparers;
		}

		public void Sort(int column, SortOrder order)
		{
			m_list.ListViewItemSorter = (IComparer)Activator.CreateInstance(m_comparers[column], new object[] {column, order == SortOrder.Ascending});
		}
	}
}
