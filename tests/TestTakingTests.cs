/*
 * Drives whole test sessions through the main window with the Ui helper. Each test writes a test
 * file, loads it, and answers items by setting a QuestionPanel's controls directly: radio buttons
 * for multiple choice and a rich text box for typed answers, so the program's own marking gives
 * the scores. Before each click that opens modal windows, the test queues the message boxes and
 * forms that click will show. Reports are read from the RetakeForm's text and checked line by
 * line, and each right item is worth 5.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MyForm;
using Xunit;
using ZalbeTra.Player;

namespace PTS.Tests
{
	public class TestTakingTests
	{
		/// <summary>
		/// The header lines give the title, author and note that the Instructions item shows. Each
		/// chapter starts with #, and a blank line ends each item. In a multiple-choice item the
		/// starred line is the choice that scores 5. The three tagged items take a typed answer,
		/// and the line after the question is the right one.
		/// </summary>
		const string Bio = @"TITL Biology Basics
AUTH J. Smith
NOTE Answer every question.
SEQU

#Cells
What is the powerhouse of the cell?
*Mitochondria
Nucleus
Ribosome
Golgi body

[BL]
Name the cell's control centre.
nucleus

[NM]
How many chromosomes does a human body cell hold?
46

[MB]
Plants make food by ...
photosynthesis

";

		/// <summary>
		/// Returns the Presenter's Go to item list, in order. After a first load, its first entry
		/// is the Go to item heading, and item n reads as n, three spaces, then the question text.
		/// </summary>
		static string[] Items(MainForm form)
		{
			return Ui.Find<ComboBox>(Ui.Presenter(form)).Items.Cast<object>().Select(o => o.ToString()).ToArray();
		}

		/// <summary>Answers the item shown, the right way or a wrong one.</summary>
		static void Answer(MainForm form, bool right)
		{
			QuestionPanel q = Ui.Item(form);
			// For a multiple-choice item this holds one answer per choice with its score as text;
			// for a typed item the first answer holds the expected text.
			ArrayList answers = (ArrayList)q.quest.Info["answers"];
			if (q.type.StartsWith("Multiple Choice"))
			{
				// Takes the first choice whose score equals "5" exactly when right is true. For
				// the first Bio question, right gives index 0 (Mitochondria) and wrong gives the
				// first choice not scored 5.
				int i = Enumerable.Range(0, answers.Count).First(k => (((Answer)answers[k]).score == "5") == right);
				((RadioButton)q.rbs[i]).Checked = true;
			}
			else
			{
				((RichTextBox)q.rbs[0]).Text = right ? ((Answer)answers[0]).text : "12345";
			}
		}

		[Fact]
		public void AFileOnTheCommandLineIsLoadedAndStarted()
		{
			// The file path is passed to the constructor, as from the command line, so showing the
			// form loads and starts the test with no Load Test step queued.
			MainForm form = new MainForm(Ui.TestFile(Bio));
			Ui.Begin();
			form.Show();
			Assert.Equal("Currently taking test", form.statusBar.Text);
			Assert.Equal("PTS 1.0 - Currently taking Biology Basics", form.Text);
			Assert.Equal(new[] { "Go to item", "1   Instructions", "2   What is the powerhouse of the cell?", "3   Name the cell's control centre.",
				"4   How many chromosomes does a human body cell hold?", "5   Plants make food by ..." }, Items(form));
			// The Instructions item comes first, in a DbasePanel whose rich text box is built from
			// the three header lines.
			string instructions = Ui.Find<RichTextBox>(Ui.Find<DbasePanel>(form)).Text;
			Assert.Contains("Title: Biology Basics", instructions);
			Assert.Contains("Author: J. Smith", instructions);
			Assert.Contains("Instructions: Answer every question.", instructions);
			form.Close();
			Ui.End();
		}

		[Fact]
		public void RightAnswersScoreTheMaximumAndTheReportListsEveryItem()
		{
			string file = Ui.TestFile(Bio);
			// The report path lies in the test file's own fresh folder, so no earlier run can
			// leave a file there.
			string rtf = Path.Combine(Path.GetDirectoryName(file), "report.rtf");
			Ui.Begin();
			MainForm form = Ui.Start(file);
			Presenter pr = Ui.Presenter(form);
			// Next from Instructions reaches each of the four questions in turn, and each is
			// answered right.
			for (int i = 0; i < 4; i++)
			{
				Ui.Click(pr, "Next");
				Answer(form, true);
			}
			// Check Answer on the last question opens a message box, so its step is queued before
			// the click.
			Ui.Message("Correct answer!", "OK");
			Ui.Click(pr, "Check Answer");
			// Go to item: back to the first question; the side panel shows its score and the total.
			Ui.Find<ComboBox>(pr).SelectedIndex = 2;
			Assert.Equal("What is the powerhouse of the cell?", Ui.Item(form).quest.GetText("questiontext"));
			// The side label is found by its text. Chapter Score 20 is the four items at 5 each,
			// all in the one chapter Cells.
			string side = Ui.Find<Label>(pr, l => l.Text.StartsWith("Chapter")).Text;
			Assert.Contains("Item 1 of 4\nItem Score: 5\nChapter Score: 20\nTotal Score: 20", side);

			string report = null;
			// The steps run in strict queue order while the Finish click is under way:
			// confirmation, score message, RetakeForm, then its SimplePad and save dialog.
			Ui.Message("Are you sure", "Yes");
			Ui.Message("final score for this quizz is 100%", "Yes");
			Ui.On<RetakeForm>(f =>
			{
				report = f.richTextBox.Text;
				Ui.Click(f, "Export to Rtf");
			});
			// The first item of the SimplePad's first menu opens the Save Report dialog.
			Ui.On<SimplePad>(p => p.Menu.MenuItems[0].MenuItems[0].PerformClick());
			Ui.OnTitle("Save Report", d => Ui.Pick(d, rtf));
			Ui.On<SimplePad>(p => p.Close());
			Ui.On<RetakeForm>(f => Ui.Click(f, "Close"));
			Ui.Click(pr, "Finish");
			Ui.End();

			// 100% follows from 20 of 20; all four items show Answered and none Skipped.
			Assert.Contains("Percent Score: 100%", report);
			Assert.Equal(4, report.Split('\n').Count(l => l == "Status: Answered"));
			Assert.DoesNotContain("Skipped", report);
			// The exported file starts with the {\rtf header and holds the same score.
			Assert.StartsWith("{\\rtf", File.ReadAllText(rtf));
			Assert.Contains("Percent Score: 100%", File.ReadAllText(rtf));
			Assert.Equal("Not taking test", form.statusBar.Text);
			// Once finished, the status bar changes and the Presenter leaves the form.
			Assert.Null(Ui.Presenter(form));
			form.Close();
		}

		[Fact]
		public void FinishingEarlyScoresEveryChapterAndEachItemByItsType()
		{
			// Chapter One holds an [EX] item, a [BL] item with two accepted answers and a [DD]
			// item; chapter Two holds one multiple-choice item with a single choice.
			string file = Ui.TestFile(@"SEQU
#One
[EX]
Read this first.
Line one.
Line two.

[BL]
Name the country.
US
USA

[DD]
Put the colours in order.
Green
Red
Blue

#Two
Pick A.
*A

");
			Ui.Begin();
			MainForm form = Ui.Start(file);
			Presenter pr = Ui.Presenter(form);
			Ui.Click(pr, "Next");
			Question explanation = Ui.Item(form).quest;
			// The [EX] item keeps each line after its first as an answer and is worth 0, so it
			// adds nothing to the maximum.
			Assert.Equal(new[] { "Line one.", "Line two." }, ((ArrayList)explanation.Info["answers"]).Cast<Answer>().Select(a => a.text));
			Assert.Equal("0", explanation.GetText("maxscore"));
			Ui.Click(pr, "Next");
			((RichTextBox)Ui.Item(form).rbs[0]).Text = "USA";
			Ui.Click(pr, "Next");
			QuestionPanel dropdown = Ui.Item(form);
			// Each drop-down gets the line at its own position, the order the file lists.
			for (int i = 0; i < 3; i++)
				((ComboBox)dropdown.rbs[i]).SelectedItem = new[] { "Green", "Red", "Blue" }[i];

			// Finish comes with chapter Two unvisited, so the total is 10 of 15, shown as 66% for
			// 66.67.
			string report = null;
			Ui.Message("Are you sure", "Yes");
			Ui.Message("final score for this quizz is 66%", "Yes");
			Ui.On<RetakeForm>(f =>
			{
				report = f.richTextBox.Text;
				Ui.Click(f, "Close");
			});
			Ui.Click(pr, "Finish");
			Ui.End();
			// No message about answer choices appears, even for the item with only one choice.
			Assert.DoesNotContain(Ui.Messages, m => m.Contains("answer choices"));
			Assert.Contains("Name the country.\nStatus: Answered\nScore: 5\nMaximum Score: 5\n", report);
			// The correct response lists both accepted answers run together.
			Assert.Contains("Correct Response: USUSA\n", report);
			Assert.Contains("Put the colours in order.\nStatus: Answered\nScore: 5\nMaximum Score: 5\nExaminee's Response: GreenRedBlue\n", report);
			// Chapter Two's unanswered item scores 0 of its 5.
			Assert.Contains("Chapter Score: 0\nMaximum Score: 5\n", report);
			form.Close();
		}

		[Fact]
		public void RetakeIncorrectKeepsOnlyTheItemsScoredBelowFive()
		{
			Ui.Begin();
			MainForm form = Ui.Start(Ui.TestFile(Bio));
			Presenter pr = Ui.Presenter(form);
			for (int i = 0; i < 4; i++)
			{
				Ui.Click(pr, "Next");
				// When i is 2, the chromosome question gets the wrong text 12345, so three of four
				// right gives 75%.
				Answer(form, i != 2);
			}
			Ui.Message("Are you sure", "Yes");
			Ui.Message("final score for this quizz is 75%", "Yes");
			// Retake incorrect is queued before the Submit click that ends the test on the last
			// item.
			Ui.On<RetakeForm>(f => Ui.Click(f, "Retake incorrect"));
			Ui.Click(pr, "Submit");
			Ui.End();
			// The retake keeps only the item scored below 5, renumbered after Instructions, and
			// runs in the same Presenter.
			Assert.Equal(new[] { "1   Instructions", "2   How many chromosomes does a human body cell hold?" }, Items(form));
			Assert.Same(pr, Ui.Presenter(form));
			form.Close();
		}

		[Fact]
		public void ATimedTestIsSubmittedByItselfAtZero()
		{
			Ui.Begin();
			// The time limit of 0 minutes and 0 seconds is set on the preferences after the form
			// shows but before the file loads.
			MainForm form = Ui.Start(Ui.TestFile(Bio), p =>
			{
				p.time = true;
				p.seconds = "0";
				p.minutes = "0";
			});
			Presenter pr = Ui.Presenter(form);
			Assert.NotNull(Ui.Find<Label>(pr, l => l.Text == "Time Remaining: 00:00:00"));
			// Pause stops the clock: after 1.5 seconds of pumped messages the test is still
			// running, though no time is left.
			Ui.Click(pr, "Pause");
			DateTime paused = DateTime.Now;
			Ui.Until(() => DateTime.Now - paused > TimeSpan.FromSeconds(1.5));
			Assert.Equal("Currently taking test", form.statusBar.Text);

			// Restart resumes the clock at zero, so the expiry message comes with no Finish click.
			// The score message and RetakeForm follow, and Retake test starts the test again.
			Ui.Message("The time allocated for this test has expired.", "OK");
			Ui.Message("final score for this quizz is 0%", "Yes");
			RetakeForm retake = null;
			Ui.On<RetakeForm>(f =>
			{
				retake = f;
				Ui.Click(f, "Retake test");
			});
			Ui.Click(pr, "Restart");
			// The expiry comes from the timer after the Restart click returns, so the loop is
			// pumped until the RetakeForm has been seen and hidden.
			Ui.Until(() => retake != null && !retake.Visible);
			// The expired run's report still counts all four items, 4 × 5.
			Assert.Contains("Maximum Score: 20\n", retake.richTextBox.Text);

			// Finishing the retake keeps the timer paused at 00:00:00 while the confirmation shows.
			Ui.Messages.Clear();
			string pause = null;
			// The confirmation is matched by its exact text, and the Pause button's text is read
			// while it is open.
			Ui.On<Form>(f =>
			{
				pause = Ui.Find<Button>(pr, b => b.Text == "Pause" || b.Text == "Restart").Text;
				Ui.Click(f, "Yes");
			}, f => Ui.MessageText(f) == "Are you sure you want to end this quizz");
			// No is clicked on the score message, yet the wait below shows the test still ends.
			Ui.Message("final score for this quizz is 0%", "No");
			Ui.Click(pr, "Finish");
			Ui.Until(() => form.statusBar.Text == "Not taking test");
			Ui.End();
			Assert.Equal("Restart", pause);
			// No expiry message came during the retake.
			Assert.DoesNotContain(Ui.Messages, m => m.Contains("time allocated"));
			form.Close();
		}

		[Fact]
		public void IllChooseDropsTheQuestionsAboveASectionsCap()
		{
			// There is no SEQU line here; Cells holds three questions and Plants two.
			string file = Ui.TestFile(@"#Cells
One?
*a
b

Two?
*a
b

Three?
*a
b

#Plants
Four?
*a
b

Five?
*a
b

");
			Ui.Begin();
			// The more action queues the DecisionForm step between the Load Test pick and the menu
			// click; it caps the first section, Cells by the assertions, at one question.
			MainForm form = Ui.Start(file, p => p.teston = "I'll choose", () => Ui.On<DecisionForm>(f =>
			{
				Ui.Find<ComboBox>(f).SelectedIndex = 0;
				Ui.Find<NumericUpDown>(f).Value = 1;
				Ui.Click(f, "Set");
				Ui.Click(f, "Take test");
			}));
			string[] items = Items(form);
			Ui.End();
			Assert.Equal(new[] { "Go to item", "1   Instructions" }, items.Take(2));
			// Which Cells question stays at position 2 is not fixed, and both Plants questions
			// come in either order, hence the sort. Substring(4) drops a one-digit number and its
			// three spaces.
			Assert.Equal(new[] { "Five?", "Four?" }, items.Skip(3).Select(i => i.Substring(4)).OrderBy(i => i));
			Assert.Contains(items[2].Substring(4), new[] { "One?", "Two?", "Three?" });
			form.Close();
		}

		[Fact]
		public void AQuestionPictureShowsInTheSidePanelAndAMovieIsFound()
		{
			// The angle-bracket name after a question names its media; the starred name is the one
			// that gets a Launch Movie button.
			string file = Ui.TestFile(@"SEQU
Which organelle is this? <cell.png>
*Nucleus
Ribosome

Watch the division. <*clip.avi>
*Mitosis
Meiosis

");
			// The media go into a bio folder beside the test file.
			string media = Path.Combine(Path.GetDirectoryName(file), "bio");
			Directory.CreateDirectory(media);
			// A 12 by 8 bitmap lets the side panel's image be told apart by its size.
			using (Bitmap bmp = new Bitmap(12, 8))
				bmp.Save(Path.Combine(media, "cell.png"), ImageFormat.Png);
			// An empty file is enough for the movie to be found, since it is never played.
			File.WriteAllText(Path.Combine(media, "clip.avi"), "");
			Ui.Begin();
			MainForm form = Ui.Start(file);
			Presenter pr = Ui.Presenter(form);
			Ui.Click(pr, "Next");
			Assert.NotNull(Ui.Find<PictureBox>(pr, p => p.Image != null && p.Image.Size == new Size(12, 8)));
			Ui.Click(pr, "Next");
			Assert.NotNull(Ui.Find<Button>(pr, b => b.Text == "Launch Movie" && b.Enabled));
			Assert.Equal(Path.Combine(media, "clip.avi"), Ui.Item(form).GetMovie());
			// No message box appeared, so neither file was reported missing.
			Assert.Empty(Ui.Messages);
			form.Close();
			Ui.End();
		}
	}
}
