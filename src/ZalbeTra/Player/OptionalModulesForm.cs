/*
 * An empty window that only sets its title to Optional Modules.
 */
using System.Windows.Forms;

namespace ZalbeTra.Player
{
	public class OptionalModulesForm:Form
	{
		public OptionalModulesForm()
		{
			this.Text = "Optional Modules";
		}
	}
}
