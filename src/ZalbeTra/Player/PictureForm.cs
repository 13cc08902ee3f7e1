using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalbeTra.Player
{
	/// <summary>
	/// A window for an enlarged question picture; callers put the picture into panel.
	/// </summary>
	public class PictureForm:Form
	{
		public Panel panel;

		public PictureForm()
		{
			InitializeComponent();
		}

		void InitializeComponent()
		{
			this.panel = new Panel();
			this.SuspendLayout();
			//
			// panel
			//
			this.panel.Dock = DockStyle.Fill;
			this.panel.Name = "panel";
			//
			// PictureForm
			//
			this.ClientSize = new Size(480, 360);
			this.Controls.Add(this.panel);
			this.Text = "Picture";
			this.ResumeLayout(false);
		}
	}
}
