/*
 * An empty window that only sets its title to Multimedia Options.
 */
using System.Windows.Forms;

namespace ZalbeTra.Player
{
	public class MultimediaOptions:Form
	{
		public MultimediaOptions()
		{
			this.Text = "Multimedia Options";
		}
	}
}
