/*
 * Holds one answer choice: its plain text, its RTF form, a score kept as text, and feedback in
 * plain and RTF form.
 */
using System;
using System.Windows.Forms;

namespace MyForm
{
	[Serializable()]	
	public class Answer
	{
		public string text;
		public string textrtf;
		public string score;
		
		public string feedback;
		public string feedbackrtf;
		
		public Answer()
		{
			text="";
			// Both RTF fields start as an empty box's RTF; StudentReport compares against it.
			RichTextBox empty = new RichTextBox();
			textrtf=empty.SelectedRtf;
			score="0";
			feedback="";
			feedbackrtf = empty.SelectedRtf;
			empty.Dispose();
		}
		public Answer(string txt)
		{
			text = txt;
			RichTextBox empty = new RichTextBox();
			textrtf=empty.SelectedRtf;
			score="0";
			feedback="";
			feedbackrtf=empty.SelectedRtf;
			empty.Dispose();
		}
	}
}
