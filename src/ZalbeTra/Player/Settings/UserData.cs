using System;
using System.Collections;

namespace ZalbeTra.Player.Settings
{
	/// <summary>
	/// The current examinee: names for the report, preferences, and the saved (suspended) tests.
	/// </summary>
	[Serializable()]
	public class UserData
	{
		public string ID = "";
		public string fname = "";
		public string lname = "";
		public string gname = "";
		public Preferences prefs = new Preferences();
		public ArrayList asts = new ArrayList();
	}
}
