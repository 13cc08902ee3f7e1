/*
 * Shows a question's difficulty in the public label and its objective and comment in two read-only
 * multiline boxes, all filled in by the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalbeTra.Player
{
	/// <summary>
	/// Shows a question's difficulty, objective and comment.
	/// </summary>
	public class QuestionInformation:Form
	{
		private Label label2;
		private Label label3;
		private Label label4;
		public Label label;
		public TextBox textBox;
		public TextBox textBox2;

		public QuestionInformation()
		{
			InitializeComponent();
		}

		void InitializeComponent()
		{
			this.label2 = new Label();
			this.label = new Label();
			this.label3 = new Label();
			this.textBox = new TextBox();
			this.label4 = new Label();
			this.textBox2 = new TextBox();
			this.SuspendLayout();
			//
			// label2
			//
			this.label2.Location = new Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new Size(80, 20);
			this.label2.Text = "Difficulty:";
			//
			// label
			//
			this.label.Location = new Point(96, 8);
			this.label.Name = "label";
			this.label.Size = new Size(200, 20);
			this.label.Text = "";
			//
			// label3
			//
			this.label3.Location = new Point(8, 36);
			this.label3.Name = "label3";
			this.label3.Size = new Size(80, 20);
			this.label3.Text = "Objective:";
			//
			// textBox
			//
			this.textBox.Location = new Point(96, 36);
			this.textBox.Multiline = true;
			this.textBox.Name = "textBox";
			this.textBox.ReadOnly = true;
			this.textBox.Size = new Size(200, 60);
			this.textBox.Text = "";
			//
			// label4
			//
			this.label4.Location = new Point(8, 104);
			this.label4.Name = "label4";
			this.label4.Size = new Size(80, 20);
			this.label4.Text = "Comment:";
			//
			// textBox2
			//
			this.textBox2.Location = new Point(96, 104);
			this.textBox2.Multiline = true;
			this.textBox2.Name = "textBox2";
			this.textBox2.ReadOnly = true;
			this.textBox2.Size = new Size(200, 60);
			this.textBox2.Text = "";
			//
			// QuestionInformation
			//
			this.ClientSize = new Size(304, 172);
			this.Controls.AddRange(new Control[] {
				this.label2,
				this.label,
				this.label3,
				this.textBox,
				this.label4,
				this.textBox2});
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Text = "Question Information";
			this.ResumeLayout(false);
		}
	}
}
