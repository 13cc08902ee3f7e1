// Stand-in for the movie player control, which cannot be had: a panel that shows the name of the
// movie file. The movie itself is played by the system through Launch Movie.
using System;
using System.IO;
using System.Windows.Forms;

namespace ZalbeTra.Player
{
	public class PlayerWindow:Panel
	{
		private Label label;

		public PlayerWindow(string file)
		{
			this.label = new Label();
			this.label.Dock = DockStyle.Fill;
			this.label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label.Text = Path.GetFileName(file);
			this.Controls.Add(this.label);
			this.Dock = DockStyle.Fill;
		}
	}
}
