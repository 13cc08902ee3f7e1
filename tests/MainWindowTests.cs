/*
 * Drives the main window through its menus to check three things: the Test Options dialog, saving
 * preferences on exit, and the About window. Each test wraps its steps in Ui.Begin and Ui.End.
 * Each Ui.On or Ui.OnTitle handler is registered before the menu command that opens its window.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZalbeTra.Player;
using ZalbeTra.Player.Settings;

namespace PTS.Tests
{
	public class MainWindowTests
	{
		static NumericUpDown Number(Form f, string name)
		{
			return Ui.Find<NumericUpDown>(f, n => n.Name == name);
		}

		[Fact]
		public void TestOptionsWritesItsControlsOnOkAndNothingOnCancel()
		{
			Ui.Begin();
			MainForm form = Ui.Start();
			Ui.On<PreferencesForm>(f =>
			{
				Ui.Find<ComboBox>(f).SelectedItem = "I'll choose";
				Number(f, "numericUpDown").Value = 5;
				Ui.Find<CheckBox>(f, c => c.Text == "Time the test").Checked = true;
				Number(f, "numericUpDown2").Value = 1;
				Number(f, "numericUpDown3").Value = 30;
				Ui.Find<CheckBox>(f, c => c.Text == "Use this font for questions").Checked = true;
				Ui.Click(f, "OK");
			});
			Ui.Menu(form, "Tools", "Test Options");
			Preferences p = form.prefs;
			Assert.Equal("I'll choose", p.teston);
			Assert.Equal(5, p.noquestions);
			Assert.True(p.time);
			// The hours of the limit are kept in seconds, as StartP reads them.
			Assert.Equal("1", p.seconds);
			Assert.Equal("30", p.minutes);
			Assert.True(p.exclude);

			// The second visit first checks that the dialog reopens with the values OK saved. It
			// then changes them and presses Cancel, after which the earlier values must still
			// stand.
			Ui.On<PreferencesForm>(f =>
			{
				Assert.Equal("I'll choose", Ui.Find<ComboBox>(f).SelectedItem);
				Assert.Equal(30, Number(f, "numericUpDown3").Value);
				Ui.Find<ComboBox>(f).SelectedItem = "All questions";
				Number(f, "numericUpDown").Value = 9;
				Ui.Find<CheckBox>(f, c => c.Text == "Time the test").Checked = false;
				Ui.Click(f, "Cancel");
			});
			Ui.Menu(form, "Tools", "Test Options");
			Ui.End();
			Assert.Equal("I'll choose", p.teston);
			Assert.Equal(5, p.noquestions);
			Assert.True(p.time);
			form.Close();
		}

		[Fact]
		public void ExitSavesThePreferencesAndTheNextStartReadsThem()
		{
			Ui.Begin();
			MainForm form = Ui.Start();
			form.prefs.noquestions = 7;
			form.prefs.time = true;
			form.prefs.minutes = "45";
			Ui.Menu(form, "File", "Exit");
			Assert.True(form.IsDisposed);

			// A fresh MainForm must load what Exit wrote, including the font's name and size.
			MainForm again = Ui.Start();
			Ui.End();
			Assert.Equal(7, again.prefs.noquestions);
			Assert.True(again.prefs.time);
			Assert.Equal("45", again.prefs.minutes);
			Assert.Equal(form.prefs.font.Name, again.prefs.font.Name);
			Assert.Equal(form.prefs.font.Size, again.prefs.font.Size);
			again.Close();
		}

		[Fact]
		public void AboutOpensTheStartWindowAndAClickClosesIt()
		{
			Ui.Begin();
			MainForm form = Ui.Start();
			// OnClick is protected, so the test calls it through reflection to click the start
			// window.
			Ui.OnTitle(" About PTS [Evaluation]", f => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { EventArgs.Empty }));
			Ui.Menu(form, "Help", "About");
			Ui.End();
			form.Close();
		}
	}
}
