/*
 * Runs the program's trial check through MainForm.Main and EvaluationForm, making a fresh folder
 * the working folder because forms.dll is read and written there. forms.dll holds one encrypted
 * line per field, written by Forms and read back by ReadForms; here the fields are a code, the
 * expiry time, the last run time and nnpe. Times are stored with spaces turned into stars, and
 * ReadForms turns them back.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MyForm;
using Xunit;
using ZalbeTra.Player;
using ZalbeTra.Utilities;

namespace PTS.Tests
{
	public class TrialTests
	{
		static string Stamp(DateTime t)
		{
			// Turns spaces into stars, the form the time fields take inside forms.dll.
			return t.ToString().Replace(' ', '*');
		}

		/// <summary>Runs the action with a folder of its own as the working folder, as the
		/// program runs from its install folder.</summary>
		static void InFolder(string dir, Action act)
		{
			string old = Environment.CurrentDirectory;
			// The finally block restores the old folder even when the action throws, so later
			// tests keep their own folder.
			Environment.CurrentDirectory = dir;
			try
			{
				act();
			}
			finally
			{
				Environment.CurrentDirectory = old;
			}
		}

		static void RunMain(string dir)
		{
			InFolder(dir, () => MainForm.Main(new string[0]));
		}

		static string[] ReadForms(string dir)
		{
			return File.ReadAllLines(Path.Combine(dir, "forms.dll")).Select(l => DecryptText.Decrypt_Click(l).Replace('*', ' ')).ToArray();
		}

		static string Forms(string dir, params string[] fields)
		{
			// Encrypts each field to a line of its own.
			File.WriteAllLines(Path.Combine(dir, "forms.dll"), fields.Select(DecryptText.Encrypt_Click));
			return dir;
		}

		[Fact]
		public void FirstStartHandsTheTrialToRunonceAndOpensTheMainWindow()
		{
			string dir = Ui.NewFolder();
			// Both programs are copied so that Main finds runonce.exe beside it, as in an install.
			foreach (string f in new[] { "runonce.exe", "PTS.exe" })
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(dir, f));
			string days = null, code = null;
			Ui.Begin();
			Ui.On<EvaluationForm>(f =>
			{
				days = Ui.Find<Label>(f, l => l.Text.StartsWith("Days")).Text;
				code = Ui.Find<GroupBox>(f).Controls[0].Text;
				Ui.Click(f, "OK");
			});
			Ui.OnTitle("Load Test", d => Ui.Click(d, "Cancel"));
			Ui.On<MainForm>(f => f.Close());
			RunMain(dir);
			Ui.End();

			// A first start shows 15 days left. Afterwards runonce.exe is gone, and forms.dll
			// holds the shown code, an expiry 15 days on, and nnpe.
			Assert.Equal("Days left: 15", days);
			Assert.False(File.Exists(Path.Combine(dir, "runonce.exe")));
			string[] info = ReadForms(dir);
			Assert.Equal(4, info.Length);
			Assert.Equal(code, info[0]);
			Assert.Equal(DateTime.Now.AddDays(15).Date, DateTime.Parse(info[1]).Date);
			Assert.Equal("nnpe", info[3]);
		}

		[Fact]
		public void AnExpiredTrialOrAClockSetBackRefusesToStart()
		{
			DateTime now = DateTime.Now;
			// The expiry was one day ago and the last run 16 days ago, so OK is disabled and 0
			// days are shown.
			string expired = Forms(Ui.NewFolder(), "PTS4A-70215", Stamp(now.AddDays(-1)), Stamp(now.AddDays(-16)), "nnpe");
			Ui.Begin();
			Ui.Message("trial period has expired", "OK");
			Ui.On<EvaluationForm>(f =>
			{
				Assert.False(Ui.Find<Button>(f, b => b.Text == "OK").Enabled);
				Assert.Equal("Days left: 0", Ui.Find<Label>(f, l => l.Text.StartsWith("Days")).Text);
				Ui.Click(f, "Cancel");
			});
			RunMain(expired);
			Ui.End();
			// Every close writes the file again, with the current time in place of the last one.
			string[] info = ReadForms(expired);
			Assert.Equal(4, info.Length);
			Assert.True(DateTime.Parse(info[2]) > now.AddMinutes(-1));

			// The expiry is still ten days off, but the last run lies a day ahead of the clock, so
			// the start is refused.
			string setback = Forms(Ui.NewFolder(), "PTS4A-70215", Stamp(now.AddDays(10)), Stamp(now.AddDays(1)), "nnpe");
			Ui.Begin();
			Ui.Message("Please correct your computer clock", "OK");
			Ui.On<EvaluationForm>(f =>
			{
				Assert.False(Ui.Find<Button>(f, b => b.Text == "OK").Enabled);
				Ui.Click(f, "Cancel");
			});
			RunMain(setback);
			Ui.End();
		}

		[Fact]
		public void RegistrationRefusesAnEmptyAndAWrongKey()
		{
			string dir = Ui.NewFolder();
			// The form gets five days left and a last run of now.
			EvaluationForm eval = new EvaluationForm(true, new[] { "PTS4A-70215", DateTime.Now.AddDays(5).ToString(), DateTime.Now.ToString(), "nnpe" });
			Ui.Begin();
			Ui.On<EvaluationForm>(f => Ui.Click(f, "Enter License Key"));
			Ui.On<RegForm>(f => Ui.Click(f, "OK"));
			Ui.Message("Please enter a license key", "OK");
			Ui.On<RegForm>(f =>
			{
				// The trial's own code is refused as a licence key.
				Ui.Find<TextBox>(f).Text = "PTS4A-70215";
				Ui.Click(f, "OK");
			});
			Ui.Message("That is an incorrect key", "OK");
			Ui.On<RegForm>(f => Ui.Click(f, "Cancel"));
			Ui.On<EvaluationForm>(f => Ui.Click(f, "Cancel"));
			bool started = true;
			// Run returns false after the cancel, and neither the instance flag nor the static
			// flag is set.
			InFolder(dir, () => started = eval.Run());
			Ui.End();
			Assert.False(started);
			Assert.False(eval.auth);
			Assert.False(EvaluationForm.registered);
		}
	}
}
