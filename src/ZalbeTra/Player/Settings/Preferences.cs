/*
 * Holds player options as serializable public fields with their defaults: score, feedback and hint
 * toggles, question count and selection, timing text and a display font created for each instance.
 */
using System;
using System.Windows.Forms;
using FentaDex.Utilities;
using System.Drawing;
namespace ZalbeTra.Player.Settings
{
	[Serializable()]	
	public class Preferences
	{
		public Preferences()
		{
		}
		public bool instantscores=true;
		public bool feedback=true;
		public bool hint=true;
		public bool im=false;
		public bool autorecovery = false;
		public bool objective=true;
		public bool comments=true;
		public bool savereps=false;
		public bool difficulty=true;
		public int autoplayspeed=10;
		public object teston = "All questions";
		public int noquestions = 20;
		public bool exclude=false;
		public bool time = false;
		public string minutes="0";
		public string seconds="0";
		public Font font = new Font ("Tahoma", 9.25f, FontStyle.Regular, GraphicsUnit.Point, (System.Byte)0);
	}
}
