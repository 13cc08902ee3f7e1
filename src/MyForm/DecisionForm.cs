/*
 * Lets the user lower how many questions each section contributes. The combo box holds the
 * caller's own section objects, so choosing one loads its MaxQuestions into the number box. Set
 * writes the number back onto that same object. Take test only closes, so whatever Set has written
 * stays in the caller's list. Ignore changes sets every section's MaxQuestions to 0 and then
 * closes. UserInfo is a separate serializable record of three text fields with fixed defaults.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using ZalbeTra.Player;
using ZalbeTra.Utilities;

namespace MyForm
{
	/// <summary>
	/// Lets the user cap how many questions are taken from each section by writing MaxQuestions on
	/// the caller's section objects.
	/// </summary>
	public class DecisionForm : Form
	{
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.NumericUpDown numericUpDown;
		private System.Windows.Forms.ComboBox comboBox;
		private System.Windows.Forms.GroupBox groupBox;
		private System.Windows.Forms.Button button3;
		private ArrayList sections = null;

		public DecisionForm(ArrayList somesections)
		{
			sections=somesections;
			InitializeComponent();
			// LoadSections fills the combo box that InitializeComponent creates, so these two
			// calls must run in this order.
			LoadSections();
		}

		private void LoadSections()
		{
			for(int i=0;i<sections.Count;i++)
			{
				// The items are the section objects themselves, so changes made through
				// SelectedItem go straight into the caller's list.
				comboBox.Items.Add(sections[i]);
			}
		}
			
		/// <summary>
		/// Take test commits nothing itself; only values already written by Set remain.
		/// </summary>
		private void buttonClick(object sender,System.EventArgs e)
		{
			Close();
		}
	
		private void button2Click(object sender,System.EventArgs e)
		{
			// Every section's MaxQuestions is set to 0 before closing.
			for(int i=0;i<sections.Count;i++)
			{
				((PublishedSection)sections[i]).MaxQuestions=0;
			}
			Close();
		}

		private void button3Click(object sender,System.EventArgs e)
		{
			// Set does nothing until a section is chosen.
			if(comboBox.SelectedItem==null)
				return;
			((PublishedSection)comboBox.SelectedItem).MaxQuestions=int.Parse(numericUpDown.Text);
		}

		private void comboBoxSelectedIndexChanged(object sender,System.EventArgs e)
		{
			int number=((PublishedSection)comboBox.SelectedItem).MaxQuestions;
			// The current count becomes the upper bound, so a section can be lowered but never
			// raised: with 20 the box allows 0 to 20.
			numericUpDown.Maximum=number;
			numericUpDown.Text=number.ToString();
		}

	
	
	
#region Windows Form Designer generated code
		private void InitializeComponent()
			{
				this.groupBox = new System.Windows.Forms.GroupBox();
				this.comboBox = new System.Windows.Forms.ComboBox();
				this.numericUpDown = new System.Windows.Forms.NumericUpDown();
				this.label = new System.Windows.Forms.Label();
				this.label2 = new System.Windows.Forms.Label();
				this.button = new System.Windows.Forms.Button();
				this.button2 = new System.Windows.Forms.Button();
				this.button3 = new System.Windows.Forms.Button();
				this.groupBox.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).BeginInit();
				this.SuspendLayout();
				// 
				// groupBox
				// 
				this.groupBox.Controls.Add(this.numericUpDown);
				this.groupBox.Controls.Add(this.comboBox);
				this.groupBox.Controls.Add(this.label2);
				this.groupBox.Controls.Add(this.label);
				this.groupBox.Location = new System.Drawing.Point(8, 8);
				this.groupBox.Name = "groupBox";
				this.groupBox.Size = new System.Drawing.Size(360, 200);
				this.groupBox.TabIndex = 0;
				this.groupBox.TabStop = false;
				this.groupBox.Text = "Please select the number of questions to take";
				// 
				// comboBox
				// 
				this.comboBox.Location = new System.Drawing.Point(112, 48);
				this.comboBox.Name = "comboBox";
				this.comboBox.Size = new System.Drawing.Size(232, 21);
				this.comboBox.TabIndex = 2;
				this.comboBox.Text = "Choose a section";
				this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBoxSelectedIndexChanged);
				// 
				// numericUpDown
				// 
				this.numericUpDown.Location = new System.Drawing.Point(112, 128);
				this.numericUpDown.Name = "numericUpDown";
				this.numericUpDown.Size = new System.Drawing.Size(104, 21);
				this.numericUpDown.TabIndex = 3;
				// 
				// label
				// 
				this.label.Location = new System.Drawing.Point(16, 48);
				this.label.Name = "label";
				this.label.TabIndex = 0;
				this.label.Text = "Section/Chapter:";
				// 
				// label2
				// 
				this.label2.Location = new System.Drawing.Point(16, 128);
				this.label2.Name = "label2";
				this.label2.TabIndex = 1;
				this.label2.Text = "Questions:";
				// 
				// button3
				// 
				this.button3.Location = new System.Drawing.Point(235,136);
				this.button3.Name = "button3";
				this.button3.Size = new System.Drawing.Size(40,21);
				this.button3.Text = "Set";
				this.button3.Click+=new System.EventHandler(this.button3Click);
				// 
				// button
				// 
				this.button.Location = new System.Drawing.Point(48, 224);
				this.button.Name = "button";
				this.button.Size = new System.Drawing.Size(128, 23);
				this.button.TabIndex = 1;
				this.button.Text = "Take test";
				this.button.Click+=new System.EventHandler(this.buttonClick);
				// 
				// button2
				// 
				this.button2.Location = new System.Drawing.Point(200, 224);
				this.button2.Name = "button2";
				this.button2.Size = new System.Drawing.Size(136, 23);
				this.button2.TabIndex = 2;
				this.button2.Text = "Ignore changes";
				this.button2.Click+=new System.EventHandler(this.button2Click);
				// 
				// CreatedForm
				// 
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
				this.ClientSize = new System.Drawing.Size(376, 254);
				this.Controls.Add(this.button3);	
				this.Controls.Add(this.button2);
				this.Controls.Add(this.button);
				this.Controls.Add(this.groupBox);
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.Name = "CreatedForm";
				this.Text = "Select Number of Questions per Section";
				this.groupBox.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).EndInit();
				this.ResumeLayout(false);

			}
		#endregion
	}

	[Serializable]
	public class UserInfo
	{
		public string org="sfgFG";
		public string name="N/A";
		public string addr="ff";
	}
}
