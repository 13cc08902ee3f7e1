/*
 * Runs a desktop test player: Main checks the install and evaluation state before opening the
 * window, and the window turns a plain-text test file into sections of questions and hands them to
 * a Presenter that shows the test. Choosing Load, or passing a file on the command line, sends the
 * path first through CreateQs, which fills adb and returns the section list kept in sections, then
 * through StartP, which copies preferences and file options into adb and calls LoadAssessment.
 * LoadAssessment swaps the backdrop panel for the Presenter and disables the items under the
 * non-help menus; SubmitClicked undoes all of it and clears the shared fields. Preferences are
 * read from the user settings folder when the form loads and written back when it closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using System.IO;
using System.Reflection;
using System.Resources;
using System.Xml.Serialization;

using ZalbeTra.Player;
using ZalbeTra.Utilities;
using MyForm;

namespace ZalbeTra.Player
{
  	public class MainForm : System.Windows.Forms.Form
		{
			private static MyForm.UserInfo user	= new MyForm.UserInfo();
			/// <summary>
			/// Shared by all instances; toolsmenuClick shows it as a modal dialog when its sender
			/// is the multimedia item.
			/// </summary>
			public static MultimediaOptions multimedia = new MultimediaOptions();
			
			private System.Windows.Forms.Panel panel;
			private System.Windows.Forms.StatusBarPanel statusBarPanel;
			private System.Windows.Forms.MainMenu mainMenu;
			private System.Windows.Forms.StatusBarPanel statusBarPanel4;
			private System.Windows.Forms.StatusBarPanel statusBarPanel5;
			private System.Windows.Forms.StatusBarPanel statusBarPanel2;
			private System.Windows.Forms.StatusBarPanel statusBarPanel3;
			/// <summary>
			/// CreateQs and StartP write progress lines into its Text while a file is parsed. Its
			/// panels stay hidden because ShowPanels keeps its default of false, so Text is what
			/// shows.
			/// </summary>
			public System.Windows.Forms.StatusBar statusBar;
			private System.Windows.Forms.MenuItem filemenu;
			private System.Windows.Forms.MenuItem registermenu;
			private System.Windows.Forms.MenuItem loginmenu;
			private System.Windows.Forms.MenuItem separator;
			/// <summary>
			/// formLoad passes this item as the sender to filemenuClick to open the load dialog at
			/// startup, and filemenuClick tells Load apart from Exit by comparing against it.
			/// </summary>
			public System.Windows.Forms.MenuItem loadmenu;
			private System.Windows.Forms.MenuItem localmenu;
			private System.Windows.Forms.MenuItem lanmenu;
			private System.Windows.Forms.MenuItem internetmenu;
			private System.Windows.Forms.MenuItem separator2;
			private System.Windows.Forms.MenuItem exitmenu;
			private System.Windows.Forms.MenuItem viewmenu;
			private System.Windows.Forms.MenuItem astsmenu;
			private System.Windows.Forms.MenuItem repsmenu;
			private System.Windows.Forms.MenuItem toolsmenu;
			public System.Windows.Forms.MenuItem prefsmenu;
			private System.Windows.Forms.MenuItem multimediamenu;
			private System.Windows.Forms.MenuItem helpmenu;
			private System.Windows.Forms.MenuItem contentsmenu;
			private System.Windows.Forms.MenuItem separator3;
			private System.Windows.Forms.MenuItem aboutmenu;
			private System.Windows.Forms.OpenFileDialog openfiledlg;
			private System.Resources.ResourceManager rm;
			
			/// <summary>
			/// Created by LoadAssessment(db) and put in this form's controls in place of panel;
			/// SubmitClicked disposes it and sets it to null.
			/// </summary>
			private Presenter pr;
			/// <summary>
			/// Built once in InitializeComponent with this form as its argument.
			/// </summary>
			private LoadFromLanForm loadform = null;
			private PreferencesForm prefsform = null;
			
			public ZalbeTra.Player.Settings.UserData curruser = new ZalbeTra.Player.Settings.UserData();
			public bool loggedin = false;
			/// <summary>
			/// Set by loadmenuClick from a deserialized file and cleared by SubmitClicked.
			/// </summary>
			public MyForm.Assessment loadedast = null;
			public int currentdbindex = 0;
			/// <summary>
			/// True while a Presenter is showing; UpdateStatusBar chooses its text from it.
			/// </summary>
			private bool mode = false;
			public bool authenticated = false;
			/// <summary>
			/// Filled by formLoad, handed to PreferencesForm by toolsmenuClick, read by StartP for
			/// time limits and question counts, and saved by thisClosing.
			/// </summary>
			public ZalbeTra.Player.Settings.Preferences prefs = null;
			/// <summary>
			/// Cleared by LoadAssessment(db) just before the Presenter is built and checked right
			/// after; when it is true then, the form goes back to its idle layout at once.
			/// </summary>
			public bool dispose = false;
			/// <summary>
			/// Created by formLoad when missing, under the application data path shared by all
			/// users.
			/// </summary>
			private string datafolder = System.Windows.Forms.Application.CommonAppDataPath+"\\data";
			/// <summary>
			/// Created by formLoad when missing; it holds the preferences file.
			/// </summary>
			private string settingspath = System.Windows.Forms.Application.UserAppDataPath+"\\settings";
			/// <summary>
			/// Read in formLoad and written in thisClosing through Savior.
			/// </summary>
			private string preferences = System.Windows.Forms.Application.UserAppDataPath+"\\settings\\prefs.bin";
			private string pathtoforms = System.Windows.Forms.Application.StartupPath+"\\settings\\prefs.bin";
    
	
		#region constructors

		public MainForm()
		{
			InitializeComponent();	
		}
		
		public MainForm(string filename)
		{
			InitializeComponent();
			// Loaded by formLoad once the preferences have been read.
			cmdfile = filename;
		}
		#endregion constructors
		
		#region members

		/// <summary>
		/// Returns the form to its idle state after a test: drops the parsed sections and database,
		/// disposes the Presenter, re-enables the menu items that LoadAssessment disabled, and
		/// restores the border and TopMost that LoadAssessment or the lock option in StartP
		/// changed. It calls pr.Dispose with no null check, so it must run only after
		/// LoadAssessment has built a Presenter.
		/// </summary>
		public void SubmitClicked()
		{
			// Clears anything left on the backdrop panel before the panel is shown again.
			panel.Controls.Clear();
			sections = null;
			adb = null;
			pr.Dispose();
			pr = null;
			this.Refresh();
			mode = false;
			authenticated = false;
			// Help items are skipped because LoadAssessment never disables them; only second-level
			// items change, and the top-level menus stay enabled throughout.
			foreach (MenuItem mi in mainMenu.MenuItems)
			{
				if(mi != helpmenu)
				{
					foreach(MenuItem m in mi.MenuItems)
					{
						m.Enabled = true;
					}
				}
			}

			// Clearing removes the Presenter, which LoadAssessment added in place of panel; panel
			// and statusBar are then added back in the same order InitializeComponent used, so
			// docking lays them out as before.
			this.Controls.Clear();
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																				panel,
																				statusBar});
			UpdateText();
			UpdateStatusBar();
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.TopMost = false;
			this.loadedast = null;
		}

		#endregion members
		#region Events

			/// <summary>
			/// Section list from the last CreateQs call, each entry a PublishedSection; null when
			/// no file is loaded or the last parse failed, which StartP checks first.
			/// </summary>
			private System.Collections.ArrayList sections = null;
			/// <summary>
			/// Path from the command line; stays null when the program starts with no argument.
			/// </summary>
			private string cmdfile = null;
			// One generator for the whole parse, since generators made within the same clock
			// tick repeat each other's values.
			private System.Random random = new System.Random();
			/// <summary>
			/// Database built by CreateQs for the file being loaded; StartP fills its settings and
			/// sections, and SubmitClicked sets it back to null.
			/// </summary>
			private MyForm.PublishedDbase adb = null;
				/// <summary>
				/// Runs once when the form first shows. It makes sure both folders exist, loads the
				/// saved preferences, then either starts the command-line file or opens the load
				/// dialog as if Load had been chosen.
				/// </summary>
				private void formLoad(object sender, System.EventArgs e)
				{
					if(!Directory.Exists(datafolder))
					{
						Directory.CreateDirectory(datafolder);
					}
					if(!Directory.Exists(settingspath))
					{
						Directory.CreateDirectory(settingspath);
					}
					try
					{
						// Defaults are assigned before the read, so a missing file or a read that
						// throws leaves usable preferences in place.
						prefs = new ZalbeTra.Player.Settings.Preferences();
						if(File.Exists(preferences))
						{
							prefs = (ZalbeTra.Player.Settings.Preferences)FentaDex.Utilities.Savior.ReadFromFile(preferences);
						}
					}
					catch(Exception ex)
					{
						// The error is shown and loading goes on with the defaults.
						MessageBox.Show(ex.Message, "PTS");
					}
					// A file given on the command line is started in place of the load dialog.
					if(cmdfile != null)
					{
						sections = CreateQs(cmdfile);
						StartP(cmdfile);
						return;
					}
					// The null EventArgs is fine because filemenuClick never reads it.
					filemenuClick(this.loadmenu, null);
				}
			/// <summary>
			/// Saves the preferences object on close, so whatever it holds then is what formLoad
			/// reads the next time.
			/// </summary>
			private void thisClosing(object sender, System.ComponentModel.CancelEventArgs e)
				{	
					if(prefs != null)
					{
						FentaDex.Utilities.Savior.SaveToFile(prefs, preferences);
					}
				}
		
		#endregion Events

		#region methods
			public void UpdateText()
			{
				this.Text = "PTS 1.0";
			}

			#region configure primary controls
				/// <summary>
				/// Must run after InitializeComponent has built every MenuItem and before File is
				/// added to mainMenu. Only Load, the separator and Exit are placed under File; each
				/// gets filemenuClick, which tells them apart by sender.
				/// </summary>
				private void ConfigureFileMenu()
				{
					this.filemenu.Text = "File ";
					this.registermenu.Text = "Register/Edit Information";
					this.loginmenu.Text = "Log on";
					this.separator.Text = "-";
					this.loadmenu.Text = "&Load Test";
					this.localmenu.Text = "Local";
					this.lanmenu.Text = "LAN";
					this.internetmenu.Text = "Internet/Intranet/LAN";
					this.separator2.Text = "-";
					this.exitmenu.Text = "Exit";
				
					this.filemenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								this.loadmenu,
																								this.separator,
																								this.exitmenu});
				
				
					foreach(MenuItem m in this.loadmenu.MenuItems)
					{
						m.Click += new EventHandler(this.loadmenuClick);
					}
					foreach (MenuItem m in this.filemenu.MenuItems)
					{
						m.Click += new EventHandler(this.filemenuClick);
					}
				}
			
				private void Authenticate(MyForm.PublishedDbase db)
				{
				}
				public void LoadAssessment()
				{
				}

				
				/// <summary>
				/// Shows a prepared database as a test. When feedback is off the window goes
				/// borderless, topmost and maximized. The Presenter is built before any menu item
				/// is disabled, so if its constructor throws, the catch shows a message and the
				/// menus stay usable.
				/// </summary>
				public void LoadAssessment(MyForm.PublishedDbase db)
				{
					try
					{
						// Reset here so that only a value set while the Presenter is being built
						// is seen by the check below.
						dispose = false;
						
						if(db.Settings.showfeedback == false)
						{
							this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
							this.TopMost = true;
							this.WindowState = FormWindowState.Maximized;
						}
						pr = null;
						pr = new Presenter(this, db);
						// Disables the items under File and Tools for the length of the test;
						// SubmitClicked turns them back on.
						foreach (MenuItem mi in mainMenu.MenuItems)
						{
							if(mi != helpmenu)
							{
								foreach(MenuItem m in mi.MenuItems)
								{
									m.Enabled = false;
								}
							}
						}
						// A Presenter that set dispose while being built is never shown:
						// SubmitClicked disposes it and restores the idle layout at once.
						if(dispose == true)
						{
							SubmitClicked();
						}
						else
						{
							// The Presenter takes the panel's place in the control list;
							// SubmitClicked puts the panel back.
							this.Controls.Remove(panel);
							this.Controls.Add(pr);
						
							mode = true;
							UpdateStatusBar();
						}
						
					}
					catch(Exception)
					{
						System.Windows.Forms.MessageBox.Show("An error was encountered while loading questions from test file.", "PTS");
					}
				}

				
				/// <summary>
				/// Only the status bar's own Text changes, which is what shows because its panels
				/// are hidden.
				/// </summary>
				private void UpdateStatusBar()
				{
					if(mode == true)
					{
						statusBar.Text = "Currently taking test";
					}
					else if(mode == false)
					{
						statusBar.Text = "Not taking test";
					}
				}
				/// <summary>
				/// Deserializes a whole Assessment with Savior, whereas filemenuClick parses a text
				/// file through CreateQs.
				/// </summary>
				private void loadmenuClick(object sender, System.EventArgs e)
				{
					if(this.openfiledlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
					{
						return;
					}
					loadedast = null;
					loadedast = (MyForm.Assessment)FentaDex.Utilities.Savior.ReadFromFile ( this.openfiledlg.FileName );
					LoadAssessment();
				}
				
				//some menu item was clicked
				public void filemenuClick(object sender, System.EventArgs e)
				{
					// The cast expects a MenuItem sender; formLoad also calls this with loadmenu.
					MenuItem m = (MenuItem)sender;
					if(m == this.loadmenu)
					{
						if(this.openfiledlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
						{
							return;
						}
						// A failed parse leaves sections null, which StartP then reports as an
						// unreadable file.
						sections = null;
						sections = CreateQs(this.openfiledlg.FileName);
						StartP(this.openfiledlg.FileName);
					}
					// Closing the form raises Closing, so the preferences are saved on Exit too.
					if(m == this.exitmenu)
					{
						this.Close();
					}
				}
				/// <summary>
				/// Turns the parsed file into a runnable test: it names the database, copies the
				/// timing preferences, builds the instruction page from the file's options, applies
				/// the lock option and the question-count preference, attaches the sections and
				/// starts the test. It depends on CreateQs having just set both sections and adb,
				/// and on prefs being set.
				/// </summary>
				private void StartP(string file)
				{
					// A null list means CreateQs failed; CreateQs has already shown its own
					// message, and this one follows it.
					if(this.sections == null)
					{
						MessageBox.Show("Could not load test from provided file. Please make sure it is either a valid PTS or PEST test file.", "PTS");
						return;
					}
				
					FileInfo fi = new FileInfo(file);
				
					statusBar.Text = "Compiling chapters...";
					// The name stays untitled unless the file had a TITL line, so such tests take
					// the file name with its extension, as in bio.pts.
					if(this.adb.Name == "untitled")
					{
						this.adb.Name = fi.Name;
					}
					// Feedback is always on for text tests, so LoadAssessment does not take its
					// borderless, maximized path when called from here.
					this.adb.Settings.showfeedback = true;
					
					this.adb.Settings.timeassessment = this.prefs.time;
					this.adb.Settings.minutes = this.prefs.minutes;
					this.adb.Settings.hours = this.prefs.seconds;
					// Each option present adds one paragraph, in this fixed order, and the contact
					// text gets no label. For bio.pts with only an author option of Biology Dept,
					// the text is Title: bio.pts, a blank line, Author: Biology Dept and a blank
					// line.
					string instr = "Title: "+adb.Name+"\n\n";
					if(this.adb.options.ContainsKey("author"))
					{
						instr += "Author: "+this.adb.options["author"].ToString()+"\n\n";
					}
					if(this.adb.options.ContainsKey("contact"))
					{
						instr +=  this.adb.options["contact"].ToString()+"\n\n";
					}
					if(this.adb.options.ContainsKey("compiledby"))
					{
						instr +=  "Compiled By: "+this.adb.options["compiledby"].ToString()+"\n\n";
					}
					if(this.adb.options.ContainsKey("created"))
					{
						instr +=  "Created: "+this.adb.options["created"].ToString()+"\n\n";
					}
					if(this.adb.options.ContainsKey("modified"))
					{
						instr +=  "Modified: "+this.adb.options["modified"].ToString()+"\n\n";
					}
					if(this.adb.options.ContainsKey("time"))
					{
						instr +=  "Original Time Allocation: "+this.adb.options["time"].ToString()+"\n\n";
					}
					if(this.adb.options.ContainsKey("note"))
					{
						instr +=  "Instructions: "+this.adb.options["note"].ToString()+"\n\n";
					}
					this.adb.Settings.instructions = instr;
					// The lock option makes the window borderless and topmost for the whole test;
					// SubmitClicked undoes both.
					if(this.adb.options.ContainsKey("lock"))
					{
						this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
						this.TopMost = true;
					}
					if(prefs.noquestions > 0 && prefs.teston.ToString() == "All questions")
					{
						for(int s = 0; s < this.sections.Count; s++)
						{
							((MyForm.PublishedSection)this.sections[s]).MaxQuestions = prefs.noquestions;
						}
					}
					else if(prefs.teston.ToString() == "I'll choose")
					{
						MyForm.DecisionForm dfrm = new DecisionForm(this.sections);
						dfrm.ShowDialog();
					}
      	// Attached after the changes above, so the database carries the adjusted sections.
      	adb.Sections = this.sections;
					//load the assessment
					this.LoadAssessment(adb);
			}

			#region view menu
				/// <summary>
				/// Sets the View item texts and hooks each item to viewmenuClick.
				/// </summary>
				private void ConfigureViewMenu()
				{
					this.viewmenu.Text = "  View ";
					this.astsmenu.Text = "Mastered Words";
					this.astsmenu.Checked = false;
					this.repsmenu.Text = "-";
					this.repsmenu.Checked = false;
					this.viewmenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								this.astsmenu,
																								this.repsmenu});
				
					foreach (MenuItem m in this.viewmenu.MenuItems)
					{
						m.Click += new EventHandler(this.viewmenuClick);
					}
				}

				private void viewmenuClick(object sender, System.EventArgs e)
				{
				}
			#endregion view menu

			#region tools menu
				/// <summary>
				/// The multimedia item gets its text here, but ConfigureHelpMenu runs later and
				/// places it under Help, so only Test Options sits under Tools.
				/// </summary>
				private void ConfigureToolsMenu()
				{
					this.toolsmenu.Text = "  Tools ";
					this.prefsmenu.Text = "Test Options";
					this.multimediamenu.Text = "PTS Online";
					this.toolsmenu.MenuItems.Add(this.prefsmenu);
				
					foreach (MenuItem m in this.toolsmenu.MenuItems)
					{
						m.Click += new EventHandler(this.toolsmenuClick);
					}
				}

				/// <summary>
				/// Opens a fresh PreferencesForm each time on the live prefs object, creating
				/// defaults first if prefs is null, so the dialog and thisClosing work on the same
				/// instance.
				/// </summary>
				public void toolsmenuClick(object sender, System.EventArgs e)
				{
					MenuItem m = (MenuItem)sender;
					if(m == this.prefsmenu)
					{	
							prefsform = null;
							if(this.prefs == null)
							{
								this.prefs = new ZalbeTra.Player.Settings.Preferences();
							}
							this.prefsform = new PreferencesForm(this.prefs, this);
							this.prefsform.ShowDialog();
					}
					if(m == this.multimediamenu)
					{
						if(multimedia != null)
						{
							multimedia.ShowDialog();
						}
					}
			}
		#endregion tools menu

		#region help menu
			/// <summary>
			/// All four items, the separator included, are hooked to helpmenuClick, which tells
			/// them apart by sender.
			/// </summary>
			private void ConfigureHelpMenu()
			{
				this.helpmenu.Text = "  Help ";
				this.contentsmenu.Text = "Help Topics...";
				this.separator3.Text = "-";
				this.aboutmenu.Text = "About";
			
				this.helpmenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
					this.contentsmenu,
					this.multimediamenu,
					this.separator3,
					this.aboutmenu});
			
				foreach (MenuItem m in this.helpmenu.MenuItems)
				{
					m.Click += new EventHandler(this.helpmenuClick);
				}
			}
		#endregion help menu
		
		#region StartForm about window
		/// <summary>
		/// Lets a click on the about window's surface close it.
		/// </summary>
		private void StartFormClick(object sender, EventArgs ev)
			{
				StartForm frm = (StartForm)sender;
				frm.Close();
			}
		#endregion StartForm about window
		
		/// <summary>
		/// The about title shows the evaluation suffix while EvaluationForm.registered is false, a
		/// flag Main sets. Starting the help file or the browser is best effort: any exception,
		/// such as a missing file, is swallowed.
		/// </summary>
		private void helpmenuClick(object sender, System.EventArgs e)
			{
				MenuItem m = (MenuItem)sender;
				if(m == this.aboutmenu)
				{
					StartForm sform = new StartForm();
					if(EvaluationForm.registered == false)
					{
						sform.Text = " About PTS [Evaluation]";
					}
					else
					{
						sform.Text = " About PTS";
					}
					sform.FormBorderStyle = FormBorderStyle.FixedToolWindow;
					sform.StartPosition = FormStartPosition.CenterParent;
					sform.Click +=new EventHandler(this.StartFormClick);
					sform.ShowDialog();
				}
				if(m == this.contentsmenu)
				{
					try
					{
						System.Diagnostics.Process.Start(Application.StartupPath+"\\Docs\\PTS.hlp");
					}
					catch(Exception)
					{
						
					}
				}
				if(m == this.multimediamenu)
				{
					try
					{
						System.Diagnostics.Process.Start("iexplore.exe", "http://www.testvendor.example");
					}
					catch(Exception)
					{
						
					}
				}
			}
		private void mainMenuClick(object sender, System.EventArgs e)
			{
			}
		#endregion configure primary controls
		#endregion methods
		
		#region methods
		/// <summary>
		/// Builds every control and menu item first, because the Configure methods read them, then
		/// puts File, Tools and Help into mainMenu. The status bar docks to the bottom by default
		/// and the panel fills the rest; the icon comes from the images resource, and Load and
		/// Closing are hooked to formLoad and thisClosing.
		/// </summary>
		private void InitializeComponent()
		{
			this.rm = new System.Resources.ResourceManager("images", Assembly.GetExecutingAssembly());

			this.statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarPanel3 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel5 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel4 = new System.Windows.Forms.StatusBarPanel();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.statusBarPanel = new System.Windows.Forms.StatusBarPanel();
			this.panel = new System.Windows.Forms.Panel();
			this.filemenu = new System.Windows.Forms.MenuItem();
			this.registermenu = new System.Windows.Forms.MenuItem();
			this.loginmenu = new System.Windows.Forms.MenuItem();
			this.separator = new System.Windows.Forms.MenuItem();
			this.loadmenu = new System.Windows.Forms.MenuItem();
			this.localmenu = new System.Windows.Forms.MenuItem();
			this.lanmenu = new System.Windows.Forms.MenuItem();
			this.internetmenu = new System.Windows.Forms.MenuItem();
			this.separator2 = new System.Windows.Forms.MenuItem();
			this.exitmenu = new System.Windows.Forms.MenuItem();
			this.viewmenu = new System.Windows.Forms.MenuItem();
			this.astsmenu = new System.Windows.Forms.MenuItem();
			this.repsmenu = new System.Windows.Forms.MenuItem();
			this.toolsmenu = new System.Windows.Forms.MenuItem();
			this.prefsmenu = new System.Windows.Forms.MenuItem();
			this.multimediamenu = new System.Windows.Forms.MenuItem();
			this.helpmenu = new System.Windows.Forms.MenuItem();
			this.contentsmenu = new System.Windows.Forms.MenuItem();
			this.separator3 = new System.Windows.Forms.MenuItem();
			this.aboutmenu = new System.Windows.Forms.MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel)).BeginInit();
			this.SuspendLayout();
			this.panel.SuspendLayout();
			// 
			// openfiledlg
			// 
			this.openfiledlg = new OpenFileDialog();
			this.openfiledlg.Filter = "PTS Test Files (*.pts)|*.pts|PEST files (*.pxt)|*.pxt|Text files (*.txt)|*.txt|All Files (*.*)|*.*";
			this.openfiledlg.DefaultExt = "*.pts";
			this.openfiledlg.Title = "Load Test";
			// 
			// loadform
			// 
			this.loadform = new LoadFromLanForm(this);
			//setup menu configuration
			ConfigureFileMenu();
			ConfigureViewMenu();
			ConfigureToolsMenu();
			ConfigureHelpMenu();
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.filemenu, this.toolsmenu, this.helpmenu});
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 399);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
				this.statusBarPanel,
				this.statusBarPanel2,
				this.statusBarPanel3,
				this.statusBarPanel4,
				this.statusBarPanel5});
			this.statusBar.Size = new System.Drawing.Size(528, 22);
			this.statusBar.TabIndex = 0;
			this.statusBar.Text = "Not taking test";
			// 
			// statusBarPanel3
			// 
			this.statusBarPanel3.Text = "statusBarPanel3";
			this.statusBarPanel3.Width = 92;
			// 
			// statusBarPanel2
			// 
			this.statusBarPanel2.Text = "statusBarPanel2";
			this.statusBarPanel2.Width = 92;
			// 
			// statusBarPanel5
			// 
			this.statusBarPanel5.Text = "statusBarPanel5";
			// 
			// statusBarPanel4
			// 
			this.statusBarPanel4.Text = "statusBarPanel4";
			this.statusBarPanel4.Width = 92;
			// 
			// panel
			// 
			this.panel.BackColor = System.Drawing.SystemColors.Desktop;
			this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(528, 399);
			this.panel.TabIndex = 1;
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(568, 421);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.panel,
				this.statusBar});
			this.Menu = this.mainMenu;
			this.Text = "PTS 1.0";
			this.Load += new System.EventHandler(this.formLoad);
			this.Icon = ((System.Drawing.Icon)(this.rm.GetObject("appicon")));
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closing += new CancelEventHandler(this.thisClosing);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel)).EndInit();
			this.panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Prepares and checks the installation before the window opens. If runonce.exe is present,
		/// it is started with a code from the text resource and two time stamps, then deleted. Next
		/// the first four non-blank lines of forms.dll are decrypted into info; a fixed marker in
		/// the fourth sets the registered flag, and otherwise an evaluation dialog must return true
		/// for the program to go on. Any failure while reading forms.dll ends the program with a
		/// reinstall message.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.DoEvents();
			if(File.Exists("runonce.exe"))
			{
				try
				{
					try
					{
						Assembly asm = Assembly.GetExecutingAssembly();
						ResourceManager textrm = new ResourceManager("text", asm);
						string[] codes = (string[])textrm.GetObject("codes");
						// Picks a code at random from the string array resource.
						string code = codes[new System.Random().Next(0, codes.Length-1)];
						// Spaces become asterisks so the time stamps contain no spaces in the
						// command-line argument.
						string expires = DateTime.Now.AddDays(15).ToString().Replace(' ', '*');
						string installed = DateTime.Now.ToString().Replace(' ', '*');
						string flag = "nnpe";
						string arguments = code+","+expires+","+installed+","+flag;
						System.Diagnostics.Process.Start("runonce.exe", arguments);
						// Gives the started process time to run before the deletion below begins.
						System.Threading.Thread.Sleep(1500);
					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message, "PTS");
					}
				}
				finally
				{
					// Retries once a second until the delete succeeds; a file still held by a
					// running process makes Delete throw, while Delete on a missing file does not.
					while(true)
					{
						try
						{
							File.Delete("runonce.exe");
							File.Delete("runonce.exe");
							break;
						}
						catch(Exception)
						{
							System.Threading.Thread.Sleep(1000);
						}
					}
				}
			}
			// Checked relative to the working directory, like runonce.exe.
			if(!File.Exists("forms.dll"))
			{
				MessageBox.Show("A required file, forms.dll, could not be found. Please re-install PTS.", "PTS Error");
				return;
			}
			StreamReader reader = null;
			try
			{
				reader = new StreamReader("forms.dll");
				string line = "";
				string decrypted = "";
				string[] info = new string[4];
				int count = 0;
				// Blank lines are skipped and not counted; the loop stops right after the fourth
				// kept line, so info never overflows.
				while((line = reader.ReadLine()) != null)
				{
					if(line.Trim().Length > 0)
					{
						decrypted = ZalbeTra.Utilities.DecryptText.Decrypt_Click(line.Trim());
						info[count] = decrypted.Replace('*', ' ');
						count++;
					}
					if(count > 3)
					{
						break;
					}
				}
				// Closed before the evaluation dialog writes forms.dll again on close.
				reader.Close();
				// With fewer than four lines, info[3] stays null and this test fails; info[2] is
				// then null as well, Parse throws, and the catch shows the clock message.
				if(info[3] == "twert")
				{
					MyForm.EvaluationForm.registered = true;
				}
				else
				{
					try
					{
						// When the third value parses to a time later than now, a clock warning is
						// shown, and an evaluation dialog whose Run returns false ends the
						// program.
						if(DateTime.Now.CompareTo(DateTime.Parse(info[2].Trim())) < 0)
						{
							MessageBox.Show("Please correct your computer clock or register your copy of PTS at www.testvendor.example", "PTS");
							if(!new MyForm.EvaluationForm(false, info).Run())
							{
								return;
							}
						}
					}
					catch(Exception)
					{
						MessageBox.Show("Please correct your computer clock.", "PTS");
						if(!new MyForm.EvaluationForm(false, info).Run())
						{
							return;
						}
					}
					// An unregistered copy goes on only when this dialog's Run returns true,
					// whatever happened above.
					if(!new MyForm.EvaluationForm(true, info).Run())
					{
						return;
					}
				}
			}
			catch(Exception)
			{
				MessageBox.Show("An error occured while loading PTS. Please re-install PTS. If you own a PTS license, please send email to support@testvendor.example. Include your name and registration key and we will gladly address this problem.", "PTS");
				return;
			}
			// Only the first argument is used as a test file; any further ones are ignored.
			if(args.Length > 0)
			{
				Application.Run(new MainForm(args[0]));
				return;
			}
			Application.Run(new MainForm());
		}

		#region stupid methods
				private static string Decode(string text)
				{
					return text;
				}
	
				/// <summary>
				/// Parses a plain-text test file line by line into a new adb and a list of
				/// sections. Between questions, four-letter header lines set options, pool blocks
				/// collect shared wrong answers, a ' or # line starts a section, and tags choose
				/// the question type and pool for what follows. Any other line starts a question;
				/// the lines under it add answers, feedback or a hint, and a blank line stores it.
				/// Any exception shows one message and returns null, dropping everything parsed so
				/// far.
				/// </summary>
				private System.Collections.ArrayList CreateQs(string file)
				{
					this.adb = null;
					this.adb = new MyForm.PublishedDbase("untitled");
					// The first section starts as untitled; the first ' or # line renames it
					// instead of starting a new one, so a file with no section lines still gives
					// one section.
					System.Collections.ArrayList all = new System.Collections.ArrayList();
					all.Capacity = 300;
					MyForm.PublishedSection sect = new MyForm.PublishedSection("untitled");
					all.Add(sect);
					MyForm.Question qq = null;
					MyForm.Answer aa = null;
					System.Collections.ArrayList cac = null; 

					// Wrong-answer pools A to F, filled by [POOLx] blocks and drawn from by the
					// [Px] tags; section lines do not clear them, so every later section can use
					// them.
					System.Collections.ArrayList poolA = new ArrayList();
					System.Collections.ArrayList poolB = new ArrayList();
					System.Collections.ArrayList poolC = new ArrayList();
					System.Collections.ArrayList poolD = new ArrayList();
					System.Collections.ArrayList poolE = new ArrayList();
					System.Collections.ArrayList poolF = new ArrayList();

					// True while inside the matching [POOLx] block.
					bool PA = false;
					bool PB = false;
					bool PC = false;
					bool PD = false;
					bool PE = false;
					bool PF = false;

					// Set by a [Px] line between questions and cleared at each section line; while
					// one is set, each question in the section starts with pool answers, and plain
					// answer lines under it count as correct.
					bool optionA = false;
					bool optionB = false;
					bool optionC = false;
					bool optionD = false;
					bool optionE = false;
					bool optionF = false;
					// Question type for new questions; reset to multiple choice at each section
					// line.
					string atype = "Multiple Choice (text)";
					try
					{	
						// A blank line is read after the file's last line, so the last question is
						// closed like the others.
						using(System.IO.TextReader sr = new System.IO.StringReader( System.IO.File.ReadAllText( file )+"\n\n" ))
						{
						System.IO.FileInfo fi = new System.IO.FileInfo(file);
						this.adb.Options["created"] = fi.CreationTime.ToString();
						this.adb.Options["modified"] = fi.LastWriteTime.ToString();

						System.Windows.Forms.RichTextBox rb = new System.Windows.Forms.RichTextBox();
						// 0 between questions, 1 on the first line after a question's text, and
						// higher after each answer line; only 0, 1 and above 1 are told apart.
						int answercheck = 0;
						// Adds 5 per correct answer of the current question and becomes its
						// maxscore.
						int score = 0;
						// How many pool answers a question draws; set by a digit after a [Px] tag
						// and never reset between sections.
						int distribution = 3;

									string strLine;
									while((strLine = sr.ReadLine()) != null)
									{
										strLine = strLine.Trim();

										if(strLine.Length <= 0)
										{
											// The next non-blank line is read as new question text
											// or as a header, since header and tag checks need
											// answercheck at 0.
											answercheck = 0;
											if(cac != null)
											{
												if(qq != null)
												{
													// A question that earned no points from correct
													// answers still gets a maxscore of 5. An
													// explanation is never graded and keeps 0.
													if(score == 0 && qq.Info["questiontype"].ToString() != "Explanation")
													{
														score = 5;
													}
													// Two correct answers give a score of 10, stored as
													// the string 10.
													qq.Info["maxscore"] = score.ToString();
													qq.Info["answers"] = cac;
													// Repeated blank lines close the same question
													// again, so it is added to the section only once.
													if(!sect.Questions.Contains(qq))
													{
														sect.AddQuestion(qq);
													}
													statusBar.Text = "Generating questions for chapter "+all.Count+": "+sect.Questions.Count+"...";
												}
											}
											continue;

										}
										// Header, pool and tag lines are recognised only between
										// questions; under a question the same text is read as an
										// answer.
										if(answercheck <= 0)
										{
											// Each tag's value starts at index 5, after the tag
											// and one separator character; a bare TITL makes
											// Substring throw, and the whole parse returns null.
											if(strLine.StartsWith("TITL"))
											{
												this.adb.Name = strLine.Substring(5).Trim();
												continue;
											}
											if(strLine.StartsWith("COMP"))
											{
												this.adb.Options["compiledby"] = strLine.Substring(5).Trim();
												continue;
											}
											if(strLine.StartsWith("AUTH"))
											{
												this.adb.Options["author"] = strLine.Substring(5).Trim();
												continue;
											}
											if(strLine.StartsWith("LOCK"))
											{
												this.adb.Options["lock"] = true;
												continue;
											}
											if(strLine.StartsWith("MODI"))
											{
												this.adb.Options["modified"] = strLine.Substring(5).Trim();
												continue;
											}
											// SEQU turns off randomizing for the whole database.
											if(strLine.StartsWith("SEQU"))
											{
												this.adb.Settings.randomize = false;
												continue;
											}
											if(strLine.StartsWith("CONT"))
											{
												// Commas in the contact text become line breaks.
												this.adb.Options["contact"] = strLine.Substring(5).Trim().Replace(',', '\n');
												continue;
											}
											if(strLine.StartsWith("MVER"))
											{
												continue;
											}
											if(strLine.StartsWith("TIME"))
											{
												this.adb.Options["time"] = strLine.Substring(5).Trim();
												continue;
											}
											if(strLine.StartsWith("NOTE")||strLine.StartsWith("INSR"))
											{
												this.adb.Options["note"] = strLine.Substring(5).Trim();
												continue;
											}
											// Pool markers are tested before pool membership, so a
											// [/POOLx] line ends its block instead of joining it.
											if(strLine.StartsWith("[POOLA]"))
											{
												PA = true;
												continue;
											}
											if(strLine.StartsWith("[POOLB]"))
											{
												PB = true;
												continue;
											}
											if(strLine.StartsWith("[POOLC]"))
											{
												PC = true;
												continue;
											}
											if(strLine.StartsWith("[POOLD]"))
											{
												PD = true;
												continue;
											}
											if(strLine.StartsWith("[POOLE]"))
											{
												PE = true;
												continue;
											}
											if(strLine.StartsWith("[POOLF]"))
											{
												PF = true;
												continue;
											}
											if(strLine.StartsWith("[/POOLA]"))
											{
												PA = false;
												continue;
											}
											if(strLine.StartsWith("[/POOLB]"))
											{
												PB = false;
												continue;
											}
											if(strLine.StartsWith("[/POOLC]"))
											{
												PC = false;
												continue;
											}
											if(strLine.StartsWith("[/POOLD]"))
											{
												PD = false;
												continue;
											}
											if(strLine.StartsWith("[/POOLE]"))
											{
												PE = false;
												continue;
											}
											if(strLine.StartsWith("[/POOLF]"))
											{
												PF = false;
												continue;
											}
											// Inside a pool block each remaining line becomes a
											// wrong answer in that pool; when several blocks are
											// open, the first in A to F order takes the line.
											if(PA == true)
											{
												statusBar.Text = "Generating PoolA answer choices...";
												aa = new MyForm.Answer(strLine);
												aa.feedback = "Wrong answer";
												poolA.Add(aa);
												continue;
											}
											if(PB == true)
											{
												statusBar.Text = "Generating PoolB answer choices...";
												aa = new MyForm.Answer(strLine);
												aa.feedback = "Wrong answer";
												poolB.Add(aa);
												continue;
											}
											if(PC == true)
											{
												statusBar.Text = "Generating PoolC answer choices...";
												aa = new MyForm.Answer(strLine);
												aa.feedback = "Wrong answer";
												poolC.Add(aa);
												continue;
											}
											if(PD == true)
											{
												statusBar.Text = "Generating PoolD answer choices...";
												aa = new MyForm.Answer(strLine);
												aa.feedback = "Wrong answer";
												poolD.Add(aa);
												continue;
											}
											if(PE == true)
											{
												statusBar.Text = "Generating PoolE answer choices...";
												aa = new MyForm.Answer(strLine);
												aa.feedback = "Wrong answer";
												poolE.Add(aa);
												continue;
											}
											if(PF == true)
											{
												statusBar.Text = "Generating PoolF answer choices...";
												aa = new MyForm.Answer(strLine);
												aa.feedback = "Wrong answer";
												poolF.Add(aa);
												continue;
											}
										}
										// A section line is recognised at any answercheck, even
										// right under a question.
										if(strLine.StartsWith("'") || strLine.StartsWith("#"))
										{
											if(sect != null)
											{
												if(sect.Title != "untitled")
												{
													if(!all.Contains(sect))
													{
														all.Add(sect);
													}
												}
											}
											statusBar.Text = "Creating new section -"+strLine.Substring(1)+"...";
											atype = "Multiple Choice (text)";
											optionA = false;
											optionB = false;
											optionC = false;
											optionD = false;
											optionE = false;
											optionF = false;
											if(sect != null)
											{
												if(sect.Title == "untitled")
												{
													sect.Title = strLine.Substring(1);
													answercheck = 0;
													if(!all.Contains(sect))
													{
														all.Add(sect);
													}
													continue;
												}
												else
												{
													// Later section lines open a new section and drop
													// the current question, so a blank line that follows
													// stores nothing.
													sect = new MyForm.PublishedSection(strLine.Substring(1));
													qq = null;
													answercheck = 0;
													score = 0;
													if(!all.Contains(sect))
													{
														all.Add(sect);
													}
													continue;
												}
											}
										}
										else if(answercheck == 0 && strLine.StartsWith("[PA]"))
										{
											// One digit after the tag sets distribution, so [PA]4
											// draws four answers per question; only the first
											// character after the tag is read, so [PA]12 gives 1,
											// and a non-digit there sets it back to 3.
											optionA = true;
											try
											{ 
												if (strLine.Length > 4)
												{
													distribution = 
														int.Parse(
														strLine.Substring(4,1)
														);
												}
												continue;
											} 
											catch (System.Exception) 
											{ 
												distribution = 3; 
												continue;
											}
												
										}
										else if(answercheck == 0 && strLine.StartsWith("[PB]"))
										{
											optionB = true;
											try
											{ 
												if (strLine.Length > 4)
												{
													distribution = 
														int.Parse(
														strLine.Substring(4,1)
														);
												}
												continue;
											} 
											catch (System.Exception) 
											{ 
												distribution = 3; 
												continue;
											}
												
										}
										else if(answercheck == 0 && strLine.StartsWith("[PC]"))
										{
											optionC = true;
											try
											{ 
												if (strLine.Length > 4)
												{
													distribution = 
														int.Parse(
														strLine.Substring(4,1)
														);
												}
												continue;
											} 
											catch (System.Exception) 
											{ 
												distribution = 3; 
												continue;
											}
												
										}
										else if(answercheck == 0 && strLine.StartsWith("[PD]"))
										{
											optionD = true;
											try
											{ 
												if (strLine.Length > 4)
												{
													distribution = 
														int.Parse(
														strLine.Substring(4,1)
														);
												}
												continue;
											} 
											catch (System.Exception) 
											{ 
												distribution = 3; 
												continue;
											}
												
										}
										else if(answercheck == 0 && strLine.StartsWith("[PE]"))
										{
											optionE = true;
											try
											{ 
												if (strLine.Length > 4)
												{
													distribution = 
														int.Parse(
														strLine.Substring(4,1)
														);
												}
												continue;
											} 
											catch (System.Exception) 
											{ 
												distribution = 3; 
												continue;
											}
												
										}
										else if(answercheck == 0 && strLine.StartsWith("[PF]"))
										{
											optionF = true;
											try
											{ 
												if (strLine.Length > 4)
												{
													distribution = 
														int.Parse(
														strLine.Substring(4,1)
														);
												}
												continue;
											} 
											catch (System.Exception) 
											{ 
												distribution = 3; 
												continue;
											}
												
										}
										else if(answercheck == 0 && strLine.StartsWith("[MB]"))
										{
											// A type tag sets the type of the questions that
											// follow, up to the next tag or section line.
											atype = "Fill in Blanks (text)";
										}
										else if(answercheck == 0 && strLine.StartsWith("[NM]"))
										{
											atype = "Numeric (integer)";
										}
										else if(answercheck == 0 && strLine.StartsWith("[MC]"))
										{
											atype = "Multiple Choice (text)";
										}
										else if(answercheck == 0 && strLine.StartsWith("[EX]"))
										{
											atype = "Explanation";
										}
										else if(answercheck == 0 && (strLine.StartsWith("[BL]")||strLine.StartsWith("[FB]")))
										{
											atype = "Short Answer";
										}
										else if(answercheck == 0 && (strLine.StartsWith("[DD]")||strLine.StartsWith("[SQ]")))
										{
											atype = "DropDown List";
										}
										else if(answercheck == 0 && (strLine.StartsWith("[FC]")||strLine.StartsWith("[ES]")))
										{
											atype = "Essay";
										}
										else if((answercheck == 0) && strLine.Length > 0)
										{	
											// RichTextBox.Find locates the [CR] markers, which are
											// removed from the question text.
											rb.Text = strLine;
											while(rb.Find("[CR]") > 0)
											{
												rb.Text = rb.Text.Remove(rb.Find("[CR]"), 4);
											}
											// Each question starts at 0, so its maxscore counts
											// only its own correct answers.
											score = 0;
											qq = new MyForm.Question();
											qq.Info["questiontype"] = atype;
											qq.Info["questiontext"] = rb.Text;
											cac = new System.Collections.ArrayList();

											// A trailing "<name>" names a media file in a folder
											// named after the test file with its four-character
											// extension removed. For C:\t\bio.pts with
											// "<cell.jpg>", the picture path is C:\t\bio\cell.jpg.
											// A leading * as in "<*clip.avi>" marks a movie
											// instead. A line with no "<" after its first
											// character keeps its whole text.
											if(strLine.EndsWith(">") && strLine.LastIndexOf('<') > 0)
											{
												int rpos = strLine.LastIndexOf('<');
												qq.Info["questiontext"] = strLine.Substring(0, rpos-1);
												try
												{
													System.Collections.ArrayList picarray = new System.Collections.ArrayList();
													System.Collections.ArrayList movarray = new System.Collections.ArrayList();
													string picpath = fi.FullName.Substring(0, fi.FullName.Length-4)+Path.DirectorySeparatorChar;
													if(strLine.Substring(rpos+1, 1) == "*")
													{
														movarray.Add(picpath+strLine.Substring(rpos+2, strLine.Length-rpos-3));
													}
													else
													{
														picarray.Add(picpath+strLine.Substring(rpos+1, strLine.Length-rpos-2));
													}
													if(picarray.Count > 0)
													{
														qq.Info["pictures"] = picarray;
													}
													if(movarray.Count > 0)
													{
														qq.Info["movies"] = movarray;
													}
												}
												catch(Exception)
												{
												}
											}


											// When several pool options are on, only the first in
											// A to F order is used. With distribution 3 and a pool
											// of 2 answers, both are taken and the loop stops at c
											// = 2.
											if(optionA == true)
											{
												int c = 0;
												// Draws from the pool until distribution distinct
												// answer objects are in cac, or the whole pool when
												// it holds fewer answers.
												// An empty pool makes the indexer throw, and
												// CreateQs then returns null.
												do
												{
													aa = (MyForm.Answer)poolA[random.Next(0,poolA.Count)];
													//add only unique answer objects
													if(!cac.Contains(aa))
													{
														cac.Add(aa);
														c++;
													}
												}
												while(c < distribution && c < poolA.Count);
											}
											else if(optionB == true)
											{
												int c = 0;
												do
												{
													aa = (MyForm.Answer)poolB[random.Next(0,poolB.Count)];
													//add only unique answer objects
													if(!cac.Contains(aa))
													{
														cac.Add(aa);
														c++;
													}
												}
												while(c < distribution && c < poolB.Count);
											}
											else if(optionC == true)
											{
												int c = 0;
												do
												{
													aa = (MyForm.Answer)poolC[random.Next(0,poolC.Count)];
													//add only unique answer objects
													if(!cac.Contains(aa))
													{
														cac.Add(aa);
														c++;
													}
												}
												while(c < distribution && c < poolC.Count);
											}
											else if(optionD == true)
											{
												int c = 0;
												do
												{
													aa = (MyForm.Answer)poolD[random.Next(0,poolD.Count)];
													//add only unique answer objects
													if(!cac.Contains(aa))
													{
														cac.Add(aa);
														c++;
													}
												}
												while(c < distribution && c < poolD.Count);
											}
											else if(optionE == true)
											{
												int c = 0;
												do
												{
													aa = (MyForm.Answer)poolE[random.Next(0,poolE.Count)];
													//add only unique answer objects
													if(!cac.Contains(aa))
													{
														cac.Add(aa);
														c++;
													}
												}
												while(c < distribution && c < poolE.Count);
											}
											else if(optionF == true)
											{
												int c = 0;
												do
												{
													aa = (MyForm.Answer)poolF[random.Next(0,poolF.Count)];
													//add only unique answer objects
													if(!cac.Contains(aa))
													{
														cac.Add(aa);
														c++;
													}
												}
												while(c < distribution && c < poolF.Count);
											}
											// Switches to answer mode, where the next line may
											// still retype the question or draw from a pool.
											answercheck++;
										}
										else
										{
											// Tags right under the question text apply to this
											// question alone and leave atype unchanged.
											if(answercheck == 1)
											{
												if(strLine.StartsWith("[BL]")||strLine.StartsWith("[FB]"))
												{
													if(qq != null)
													{
														qq.Info["questiontype"] = "Short Answer";
														answercheck++;
														continue;
													}
												}
												if(strLine.StartsWith("[FC]")||strLine.StartsWith("[ES]"))
												{
													if(qq != null)
													{
														qq.Info["questiontype"] = "Essay";
														answercheck++;
														continue;
													}
												}
												if(strLine.StartsWith("[MB]"))
												{
													qq.Info["questiontype"] = "Fill in Blanks (text)";
													answercheck++;
													continue;
												}
												if(strLine.StartsWith("[MC]") && qq != null)
												{
													qq.Info["questiontype"] = "Multiple Choice (text)";
													answercheck++;
													continue;
												}
												if(strLine.StartsWith("[EX]") && qq != null)
												{
													qq.Info["questiontype"] = "Explanation";
													answercheck++;
													continue;
												}
												if(strLine.StartsWith("[NM]") && qq != null)
												{
													qq.Info["questiontype"] = "Numeric (integer)";
													answercheck++;
													continue;
												}
												// [DD] or [SQ] means a drop-down list, here as
												// between questions.
												if(strLine.StartsWith("[DD]") || strLine.StartsWith("[SQ]"))
												{
													if(qq != null)
													{
														qq.Info["questiontype"] = "DropDown List";
														answercheck++;
														continue;
													}
												}
												// Unlike the section-level draw, this loop stops
												// once the pool holds nothing that cac lacks,
												// because cac may already hold answers from a
												// section pool. An empty pool A, B, C, E or F throws
												// on the first draw; an empty pool D skips this
												// branch, and the line is read as an answer. These
												// draws set no option flag, so plain lines under the
												// question stay wrong answers.
												if(strLine.StartsWith("[PA]") && qq != null)
												{
													int c = 0;
													try
													{ 
														if (strLine.Length > 4)
														{
															distribution = 
																int.Parse(
																strLine.Substring(4,1)
																);
														}
													} 
													catch (System.Exception) 
													{ 
														distribution = 3; 
													}
													do
													{
														aa = (MyForm.Answer)poolA[random.Next(0,poolA.Count)];
														//add only unique answer objects
														if(!cac.Contains(aa))
														{
															cac.Add(aa);
															c++;
														}
													}
													while(c < distribution && HasUnused(poolA, cac));
													answercheck++;
													continue;
												}
												if(strLine.StartsWith("[PB]") && qq != null)
												{
													int c = 0;
													try
													{ 
														if (strLine.Length > 4)
														{
															distribution = 
																int.Parse(
																strLine.Substring(4,1)
																);
														}
													} 
													catch (System.Exception) 
													{ 
														distribution = 3; 
													}
													do
													{
														aa = (MyForm.Answer)poolB[random.Next(0,poolB.Count)];
														//add only unique answer objects
														if(!cac.Contains(aa))
														{
															cac.Add(aa);
															c++;
														}
													}
													while(c < distribution && HasUnused(poolB, cac));
													answercheck++;
													continue;
												}
												if(strLine.StartsWith("[PC]") && qq != null)
												{
													int c = 0;
													try
													{ 
														if (strLine.Length > 4)
														{
															distribution = 
																int.Parse(
																strLine.Substring(4,1)
																);
														}
													} 
													catch (System.Exception) 
													{ 
														distribution = 3; 
													}
													do
													{
														aa = (MyForm.Answer)poolC[random.Next(0,poolC.Count)];
														//add only unique answer objects
														if(!cac.Contains(aa))
														{
															cac.Add(aa);
															c++;
														}
													}
													while(c < distribution && HasUnused(poolC, cac));
													answercheck++;
													continue;
												}
												if(strLine.StartsWith("[PD]") && qq != null && poolD.Count > 0)
												{
													int c = 0;
													try
													{ 
														if (strLine.Length > 4)
														{
															distribution = 
																int.Parse(
																strLine.Substring(4,1)
																);
														}
													} 
													catch (System.Exception) 
													{ 
														distribution = 3; 
													}
													do
													{
														aa = (MyForm.Answer)poolD[random.Next(0,poolD.Count)];
														//add only unique answer objects
														if(!cac.Contains(aa))
														{
															cac.Add(aa);
															c++;
														}
													}
													while(c < distribution && HasUnused(poolD, cac));
													answercheck++;
													continue;
												}
												if(strLine.StartsWith("[PE]") && qq != null)
												{
													int c = 0;
													try
													{ 
														if (strLine.Length > 4)
														{
															distribution = 
																int.Parse(
																strLine.Substring(4,1)
																);
														}
													} 
													catch (System.Exception) 
													{ 
														distribution = 3; 
													}
													do
													{
														aa = (MyForm.Answer)poolE[random.Next(0,poolE.Count)];
														//add only unique answer objects
														if(!cac.Contains(aa))
														{
															cac.Add(aa);
															c++;
														}
													}
													while(c < distribution && HasUnused(poolE, cac));
													answercheck++;
													continue;
												}
												if(strLine.StartsWith("[PF]") && qq != null)
												{
													int c = 0;
													try
													{ 
														if (strLine.Length > 4)
														{
															distribution = 
																int.Parse(
																strLine.Substring(4,1)
																);
														}
													} 
													catch (System.Exception) 
													{ 
														distribution = 3; 
													}
													do
													{
														aa = (MyForm.Answer)poolF[random.Next(0,poolF.Count)];
														//add only unique answer objects
														if(!cac.Contains(aa))
														{
															cac.Add(aa);
															c++;
														}
													}
													while(c < distribution && HasUnused(poolF, cac));
													answercheck++;
													continue;
												}
											}

											if(answercheck > 0)
											{
												// A * or ! line is a correct answer, inserted at a
												// random index from 0 to the current list length.
												if(strLine.StartsWith("*")||strLine.StartsWith("!"))
												{
													aa = new MyForm.Answer(strLine.Substring(1));

													aa.score = "5";
													qq.nochoices++;
													//add a correct answer to random position
													cac.Insert(random.Next(0, cac.Count+1), aa);
													aa.feedback = "Correct answer!";
					
													// For *Paris<?Capital?> the text is Paris; the
													// character after < is skipped and the feedback
													// becomes Correct answer! plus a new line and
													// Capital?, the closing ? kept.
													if(strLine.EndsWith("?>"))
													{
														int rpos = strLine.IndexOf('<');

														aa.text = strLine.Substring(1, rpos-1);
														aa.feedback = "Correct answer!\n"+strLine.Substring(rpos+2, strLine.Length-rpos-3);

													}
													score += 5;
													answercheck++;
												}
												else if(strLine.StartsWith("?"))
												{
													qq.Info["feedback"] = strLine.Substring(1);
													answercheck++;
												}
												else if(strLine.StartsWith("[Hint]"))
												{
													qq.Info["hint"] = strLine.Substring(6);
													answercheck++;
												}
												else if(optionA || optionB || optionC || optionD || optionE || optionF)
												{
													aa = new MyForm.Answer(strLine);

													aa.score = "5";
													qq.nochoices++;
													//add a correct answer to random position
													cac.Insert(random.Next(0, cac.Count+1), aa);
													aa.feedback = "Correct answer!";
													score += 5;
													if(strLine.EndsWith("?>"))
													{
														int rpos = strLine.IndexOf('<');
														aa.text = strLine.Substring(0, rpos-1);
														aa.feedback = "Correct answer!\n"+strLine.Substring(rpos+2, strLine.Length-rpos-3);
													}
													answercheck++;
												}
												else
												{
													// Otherwise a plain line is a wrong answer added at
													// the end, except for short answer, essay, numeric
													// and fill-in types, where each listed answer is
													// accepted. The test reads atype, so a type tag
													// under this question alone does not make its lines
													// correct.
													aa = new MyForm.Answer(strLine);
													cac.Add(aa);
													aa.feedback = "Wrong answer.";
													if(atype.StartsWith("Short") || atype.StartsWith("Essay") || atype.StartsWith("Numeric") || atype.StartsWith("Fill"))
													{
														aa.score = "5";
														aa.feedback = "Correct answer!";
														score += 5;
													}
													// For Rome <?Old?> the text is Rome, the character
													// before < is dropped, and the feedback becomes
													// Wrong answer. plus a new line and Old?.
													if(strLine.EndsWith("?>"))
													{
														int rpos = strLine.IndexOf('<');
														aa.text = strLine.Substring(0, rpos-1);
														aa.feedback += "\n"+strLine.Substring(rpos+2, strLine.Length-rpos-3);
													}
													answercheck++;
												}
											}
										}
						


										// Runs after each line that reaches the end of the loop
										// body: once a multiple choice question has two correct
										// answers, it becomes multiple response.
										if(qq != null)
										{
											if(qq.nochoices > 1 && qq.Info["questiontype"].ToString() == "Multiple Choice (text)" )
											{
												qq.Info["questiontype"] = "Multiple Response (text)";
											}
										}
									}
						}
					}
					catch (System.Exception)
					{
						System.Windows.Forms.MessageBox.Show("The test file appears to contain some illegal tags. Test could not be loaded.", "PTS");
						return null;
					}
					return all;
				}

				/// <summary>
				/// Tells whether a pool still holds an answer that the question's choices lack. A
				/// section's pool may already have given the question some or all of its answers.
				/// </summary>
				private bool HasUnused(System.Collections.ArrayList pool, System.Collections.ArrayList cac)
				{
					// Stops at the first pool answer missing from cac; an empty pool gives false.
					foreach(MyForm.Answer a in pool)
					{
						if(!cac.Contains(a))
						{
							return true;
						}
					}
					return false;
				}
								
				/// <summary>
				/// Moves the first answer to a random index from 0 to 3; the list needs at least
				/// four items, or Insert can get an index past the end, and an empty list fails at
				/// the first read.
				/// </summary>
				private void RandomizeAnswers(System.Collections.ArrayList al)
				{
					MyForm.Answer a = (MyForm.Answer)al[0];
					al.RemoveAt(0);
					al.Insert(new System.Random().Next(0, 4), a);
				}

				#endregion stupid methods

#endregion methods
	}
}
