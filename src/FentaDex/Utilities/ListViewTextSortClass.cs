/*
 * Sorts ListView rows by the text of one column, as an IComparer for ListViewItems. Compare
 * fetches both cells, settles pairs with an empty cell by a plain string comparison, and hands
 * non-empty pairs to the virtual OnCompare. It then flips the sign for descending order. The
 * subclasses change only OnCompare, comparing case-insensitively or after parsing the text as
 * dates, 32- or 64-bit integers, or doubles.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace FentaDex.Utilities
{
	public class ListViewTextSort : IComparer
	{
		private int m_column;
		private bool m_ascending;
		
		public ListViewTextSort(int sortColumn, bool ascending)
		{
			m_column = sortColumn;
			m_ascending = ascending;
		}
		
		public int Compare(Object lhs, Object rhs) 
		{
			ListViewItem lvLHS = lhs as ListViewItem;
			ListViewItem lvRHS = rhs as ListViewItem;
			// Anything that isn't a ListViewItem counts as equal, so it keeps no particular place
			// in the order.
			if (lvLHS == null || lvRHS == null) 
				return 0;
			ListViewItem.ListViewSubItemCollection subitemsLHS = lvLHS.SubItems;
			ListViewItem.ListViewSubItemCollection subitemsRHS = lvRHS.SubItems;

			// A row with fewer subitems than the column index reads as empty; index 0 is the
			// item's own text.
			string textLHS = subitemsLHS.Count > m_column ? subitemsLHS[m_column].Text : string.Empty;
			string textRHS = subitemsRHS.Count > m_column ? subitemsRHS[m_column].Text : string.Empty;

			int result = 0;
			// Empty cells never reach OnCompare, so the parsing subclasses never see them. An
			// empty string sorts before any non-empty one: "" against "12" gives a negative
			// result, so blanks come first when ascending and last when descending.
			if (textLHS.Length == 0 || textRHS.Length == 0) 
				result = textLHS.CompareTo(textRHS);
			else
				result = OnCompare(textLHS, textRHS);

			if (!m_ascending) result = -result;

			return result;
		}

		protected virtual int OnCompare(string lhs, string rhs)
		{
			return string.Compare(lhs, rhs, false);
		}
	}
	
	public class ListViewTextCaseInsensitiveSort : ListViewTextSort
	{
		public ListViewTextCaseInsensitiveSort(int sortColumn, bool ascending) : base(sortColumn, ascending) { }

		protected override int OnCompare(string lhs, string rhs)
		{
			return string.Compare(lhs, rhs, true);
		}
	}

	public class ListViewDateSort : ListViewTextSort
	{
		public ListViewDateSort(int sortColumn, bool ascending) : base(sortColumn, ascending) { }
		protected override int OnCompare(string lhs, string rhs)
		{
			DateTime d1 = DateTime.Parse(lhs);
			DateTime d2 = DateTime.Parse(rhs);

			return d1.CompareTo(d2);
		}
	}
	
	public class ListViewInt32Sort : ListViewTextSort
	{
		public ListViewInt32Sort(int sortColumn, bool ascending) : base(sortColumn, ascending) { }
		
		protected override int OnCompare(string lhs, string rhs)
		{
			// NumberStyles.Number accepts a sign, surrounding spaces and group separators, so
			// "1,234" reads as 1234; text that won't parse throws.
			int i1 = Int32.Parse(lhs, System.Globalization.NumberStyles.Number);
			int i2 = Int32.Parse(rhs, System.Globalization.NumberStyles.Number);
			return i1.CompareTo(i2);
		}
	}
	
	public class ListViewInt64Sort : ListViewTextSort
	{
		public ListViewInt64Sort(int sortColumn, bool ascending) : base(sortColumn, ascending) { }

		protected override int OnCompare(string lhs, string rhs)
		{
			long l1 = Int64.Parse(lhs, System.Globalization.NumberStyles.Number);
			long l2 = Int64.Parse(rhs, System.Globalization.NumberStyles.Number);

			return l1.CompareTo(l2);
		}
	}

	public class ListViewDoubleSort : ListViewTextSort
	{
		public ListViewDoubleSort(int sortColumn, bool ascending) : base(sortColumn, ascending) { }

		protected override int OnCompare(string lhs, string rhs)
		{
			double l1 = Double.Parse(lhs);
			double l2 = Double.Parse(rhs);

			// Only the sign of the difference is returned, so 2.5 against 1.0 gives 1.
			double l = l1 - l2;

			if (l > 0) return 1;
			else if (l < 0) return -1;
			else return 0;
		}
	}
}
