using System;
using System.Drawing;

namespace FentaDex.Utilities.CompileOptions
{
	/// <summary>
	/// How a published test is presented. The defaults show feedback, randomize, leave the test
	/// untimed and keep the colours of the Presenter's own layout.
	/// </summary>
	[Serializable]
	public class OptionsSettings
	{
		public bool showfeedback = true;
		public bool timeassessment = false;
		public bool randomize = true;
		public bool allowsuspension = false;
		public string hours = "0";
		public string minutes = "0";
		public string instructions = "";
		public string previousbutton = "Previous item";
		public string nextbutton = "Next item";
		public Color qpagebackcolor = Color.White;
		public Color scorespagebackcolor = SystemColors.Control;
		public Color buttonsbackcolor = Color.Silver;
		public Color feedbackpagebackcolor = SystemColors.Control;
		/// <summary>
		/// Format for the label before each question; {0} is the 1-based item number.
		/// </summary>
		public string questionnumbring = "{0}.";
	}
}
