using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZalbeTra.Player;
using ZalbeTra.Player.Settings;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PTS.Tests
{
	/// <summary>
	/// Drives the program's windows as a user would: a timer on the UI thread waits for each
	/// expected window in turn and acts on it, so modal dialogs and message boxes never block a
	/// test. A window that does not come within 20 seconds fails the test and closes what is open.
	/// </summary>
	public static class Ui
	{
		class Step { public Func<Form, bool> Match; public Action<Form> Act; public string Name; }

		static readonly Queue<Step> steps = new Queue<Step>();
		static readonly List<string> errors = new List<string>();
		static readonly List<string> messages = new List<string>();
		static Timer timer;
		static DateTime waiting;

		public static string Folder;

		static Ui()
		{
			// Preferences and the program's data go to a folder of the tests' own.
			Folder = Path.Combine(Path.GetTempPath(), "pts-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Folder);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
			AppDomain.CurrentDomain.ProcessExit += delegate { Directory.Delete(Folder, true); };
		}

		/// <summary>Message box texts seen since Begin.</summary>
		public static List<string> Messages { get { return messages; } }

		/// <summary>Starts a test afresh: closes what an earlier test left open and drops the
		/// saved preferences.</summary>
		public static void Begin()
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToArray())
				f.Dispose();
			foreach (string f in Directory.GetFiles(Folder, "*prefs.bin", SearchOption.AllDirectories))
				File.Delete(f);
			steps.Clear();
			errors.Clear();
			messages.Clear();
			waiting = DateTime.Now;
			if (timer == null)
			{
				timer = new Timer { Interval = 100 };
				timer.Tick += Tick;
			}
			timer.Start();
		}

		/// <summary>Waits for a window of type T (and the condition) and acts on it.</summary>
		public static void On<T>(Action<T> act, Func<T, bool> match = null) where T : Form
		{
			steps.Enqueue(new Step { Name = typeof(T).Name, Match = f => f is T && (match == null || match((T)f)), Act = f => act((T)f) });
		}

		/// <summary>Waits for a window with this title and acts on it.</summary>
		public static void OnTitle(string title, Action<Form> act)
		{
			steps.Enqueue(new Step { Name = title, Match = f => f.Text == title, Act = act });
		}

		/// <summary>Waits for a message box whose text holds the given words, and clicks a button.</summary>
		public static void Message(string contains, string button)
		{
			steps.Enqueue(new Step
			{
				Name = "message \"" + contains + "\"",
				Match = f => MessageText(f) != null && MessageText(f).Contains(contains),
				Act = f => Click(f, button)
			});
		}

		public static string MessageText(Form f)
		{
			FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			return fi == null ? null : (string)fi.GetValue(f);
		}

		/// <summary>Ends the script: every step must have run, with no error.</summary>
		public static void End()
		{
			timer.Stop();
			Assert.True(errors.Count == 0, string.Join("\n", errors));
			Assert.Empty(steps.Select(s => s.Name));
		}

		/// <summary>Runs the message loop until the condition holds.</summary>
		public static void Until(Func<bool> done)
		{
			DateTime start = DateTime.Now;
			while (!done())
			{
				Assert.True(DateTime.Now - start < TimeSpan.FromSeconds(20), "timed out");
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		public static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
		{
			return All<T>(parent).FirstOrDefault(c => match == null || match(c));
		}

		public static IEnumerable<T> All<T>(Control parent) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				if (c is T)
					yield return (T)c;
				foreach (T inner in All<T>(c))
					yield return inner;
			}
		}

		public static void Click(Control parent, string text)
		{
			Button b = Find<Button>(parent, x => x.Text == text);
			Assert.True(b != null, "no button " + text + " on " + parent.Text);
			b.PerformClick();
		}

		/// <summary>In a file dialog: types the path as the file name and clicks Open or Save.</summary>
		public static void Pick(Form dialog, string path)
		{
			Find<ComboBox>(dialog, c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = path;
			Find<Button>(dialog, b => b.Text == "Open" || b.Text == "Save").PerformClick();
		}

		/// <summary>A new empty folder.</summary>
		public static string NewFolder()
		{
			string dir = Path.Combine(Folder, Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>Starts the main window as the program does, cancelling the Load Test dialog it
		/// opens at start; then, if a file is given, loads it through File > Load Test.</summary>
		public static MainForm Start(string file = null, Action<Preferences> prefs = null, Action more = null)
		{
			MainForm form = new MainForm();
			OnTitle("Load Test", d => Click(d, "Cancel"));
			form.Show();
			if (prefs != null)
				prefs(form.prefs);
			if (file != null)
			{
				OnTitle("Load Test", d => Pick(d, file));
				if (more != null)
					more();
				form.loadmenu.PerformClick();
			}
			return form;
		}

		/// <summary>Writes a test file into a new folder and returns its path.</summary>
		public static string TestFile(string text)
		{
			string file = Path.Combine(NewFolder(), "bio.pts");
			File.WriteAllText(file, text);
			return file;
		}

		/// <summary>Clicks a menu item of the main window, as File > Exit.</summary>
		public static void Menu(Form form, string menu, string item)
		{
			MenuItem top = form.Menu.MenuItems.Cast<MenuItem>().First(m => m.Text.Trim() == menu);
			top.MenuItems.Cast<MenuItem>().First(m => m.Text == item).PerformClick();
		}

		public static Presenter Presenter(MainForm form)
		{
			return Find<Presenter>(form);
		}

		/// <summary>The item the Presenter shows now.</summary>
		public static QuestionPanel Item(MainForm form)
		{
			return Find<QuestionPanel>(Presenter(form));
		}

		static void Tick(object sender, EventArgs e)
		{
			Form[] open = Application.OpenForms.Cast<Form>().ToArray();
			foreach (Form f in open)
			{
				string text = MessageText(f);
				if (text != null && !messages.Contains(text))
					messages.Add(text);
			}
			Step step = steps.Count > 0 ? steps.Peek() : null;
			Form form = step == null ? null : open.LastOrDefault(f => f.Visible && step.Match(f));
			if (form != null)
			{
				steps.Dequeue();
				waiting = DateTime.Now;
				// Posted, so that a dialog the action opens runs its own loop outside this tick.
				form.BeginInvoke((MethodInvoker)delegate
				{
					try { step.Act(form); }
					catch (Exception ex) { errors.Add(step.Name + ": " + ex); }
				});
			}
			else if (DateTime.Now - waiting > TimeSpan.FromSeconds(20))
			{
				errors.Add((step == null ? "unexpected window" : "no window: " + step.Name) + "; open: " + string.Join(", ", open.Select(f => f.GetType().Name + ":" + f.Text + ":" + f.Visible + " " + MessageText(f))));
				steps.Clear();
				foreach (Form f in open.Reverse())
					f.Close();
			}
		}
	}
}
