using System;

namespace FentaDex.Utilities
{
	public class UtilityClass
	{
		/// <summary>
		/// The label put before a question: the 0-based index shown 1-based in the given format,
		/// so index 0 with "{0}." gives "1.".
		/// </summary>
		public static string GetNumber(int index, string format)
		{
			return String.Format(format, index+1);
		}
	}
}
