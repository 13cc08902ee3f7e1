/*
 * Shows report text in a rich text box that fills the window, and callers fill the public
 * textArea. File > Save asks for a path and writes the box's contents there as RTF. If the dialog
 * is cancelled, nothing is written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyForm
{
	/// <summary>
	/// A pad window that shows a report and saves it as an .rtf file from its File menu.
	/// </summary>
	public class SimplePad : Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem filemenu;
		private System.Windows.Forms.MenuItem savemenu;
		private System.Windows.Forms.SaveFileDialog savefiledlg;
		public System.Windows.Forms.RichTextBox textArea;

		public SimplePad()
		{
			InitializeComponent();
		}

		private void savemenuClick(object sender, System.EventArgs e)
		{
			if(savefiledlg.ShowDialog() == DialogResult.OK)
			{
				textArea.SaveFile(savefiledlg.FileName, RichTextBoxStreamType.RichText);
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.filemenu = new System.Windows.Forms.MenuItem();
			this.savemenu = new System.Windows.Forms.MenuItem();
			this.savefiledlg = new System.Windows.Forms.SaveFileDialog();
			this.textArea = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// filemenu
			// 
			this.filemenu.Text = "File";
			this.filemenu.MenuItems.Add(this.savemenu);
			// 
			// savemenu
			// 
			this.savemenu.Text = "Save";
			this.savemenu.Click += new System.EventHandler(this.savemenuClick);
			// 
			// savefiledlg
			// 
			this.savefiledlg.Filter = "Rich Text Format (*.rtf)|*.rtf";
			this.savefiledlg.DefaultExt = "rtf";
			this.savefiledlg.Title = "Save Report";
			// 
			// textArea
			// 
			this.textArea.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textArea.Name = "textArea";
			this.textArea.Text = "";
			// 
			// SimplePad
			// 
			this.mainMenu.MenuItems.Add(this.filemenu);
			this.ClientSize = new System.Drawing.Size(604, 472);
			this.Controls.Add(this.textArea);
			this.Menu = this.mainMenu;
			this.Name = "SimplePad";
			this.Text = "Report";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
