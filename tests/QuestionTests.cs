/*
 * Checks item scoring and the test-file parser. Item builds a one-question panel directly from a
 * Question whose starred answers score 5. Score types into the panel's first answer box and
 * recomputes. The other tests write a test file, open it in MainForm, and step through its items
 * with the Presenter's Next button, reading each shown item's Question.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using MyForm;
using Xunit;
using ZalbeTra.Player;

namespace PTS.Tests
{
	public class QuestionTests
	{
		/// <summary>An item of the given type; answers starting with * score 5.</summary>
		static QuestionPanel Item(string type, params string[] answers)
		{
			Question q = new Question();
			q.Info["questiontype"] = type;
			q.Info["questiontext"] = "Question";
			q.Info["maxscore"] = "5";
			q.Info["answers"] = new ArrayList(answers.Select(a => new Answer(a.TrimStart('*')) { score = a.StartsWith("*") ? "5" : "0" }).ToArray());
			// The panel gets index 0 and the format "{0}.", so its label starts with "1.", as the
			// last check below expects.
			return new QuestionPanel(q, 0, 0, Ui.Folder, "{0}.");
		}

		static int Score(QuestionPanel item, string typed)
		{
			((RichTextBox)item.rbs[0]).Text = typed;
			item.ComputeScore();
			return item.qreport.score;
		}

		[Fact]
		public void ItemsAreScoredByTheRulesOfTheirType()
		{
			QuestionPanel numeric = Item("Numeric (integer)", "*46");
			// Blanks around a numeric answer are ignored, and text that is not a number scores 0.
			Assert.Equal(5, Score(numeric, " 46 "));
			Assert.Equal(0, Score(numeric, "45"));
			Assert.Equal("Answered", numeric.qreport.status);
			Assert.Equal(0, Score(numeric, "forty-six"));

			// A key found anywhere in a typed answer counts.
			QuestionPanel shortanswer = Item("Short Answer", "*nucleus");
			Assert.Equal(5, Score(shortanswer, "the nucleus"));
			Assert.Equal(0, Score(shortanswer, "ribosome"));

			// A wrong pick costs 5, and the total never drops below 0.
			QuestionPanel multiple = Item("Multiple Response (text)", "*a", "*b", "c");
			// With all three boxes ticked, the two right picks give 10 and the wrong one costs 5,
			// leaving 5.
			foreach (CheckBox box in multiple.rbs)
				box.Checked = true;
			multiple.ComputeScore();
			Assert.Equal(5, multiple.qreport.score);
			((CheckBox)multiple.rbs[0]).Checked = false;
			((CheckBox)multiple.rbs[1]).Checked = false;
			// Only the wrong pick is left: 0 minus 5 is held at 0.
			multiple.ComputeScore();
			Assert.Equal(0, multiple.qreport.score);

			QuestionPanel choice = Item("Multiple Choice (text)", "a", "*b");
			// With nothing picked, the item stays ungraded instead of scoring 0.
			choice.ComputeScore();
			Assert.Equal("Not yet graded", choice.qreport.status);
			((RadioButton)choice.rbs[1]).Checked = true;
			choice.ComputeScore();
			Assert.Equal(5, choice.qreport.score);
			Assert.Equal("1.", choice.rtb.Text.Substring(0, 2));
		}

		[Fact]
		public void TheParserReadsPoolsSectionsFeedbackAndHints()
		{
			// [PA]2 and [PB]3 draw answers from the pools declared above them, and ' names a
			// chapter. Lines starting with * are right answers, ? gives feedback and [Hint] gives
			// the hint, as the checks on the Paint item show.
			string file = Ui.TestFile(@"SEQU
LOCK
[POOLA]
Red
Green
Blue
[/POOLA]
[POOLB]
Oak
Pine
[/POOLB]

#Colours
[PA]2
Which colour is the sky?
*Sky blue

'Trees
[PB]3
Which one is not a tree?
[PB]
*Rose

'Paint
Pick the primary colours.
*Red
*Yellow
Purple
?Red, yellow and blue.
[Hint]Think of paint.

'Databases
[BL]
Name the language that queries a database.
SQL" + "\n \t \n  [DD]\n" + @"Put the clauses in order.
Select
From");
			Ui.Begin();
			MainForm form = new MainForm(file);
			form.Show();
			Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
			Presenter pr = Ui.Presenter(form);
			Ui.Click(pr, "Next");
			Question sky = Ui.Item(form).quest;
			string[] choices = ((ArrayList)sky.Info["answers"]).Cast<Answer>().Select(a => a.text).ToArray();
			Assert.Equal(3, choices.Length);
			Assert.Contains("Sky blue", choices);
			// Two colours drawn from POOLA join the one written answer, giving three choices.
			Assert.Equal(2, choices.Intersect(new[] { "Red", "Green", "Blue" }).Count());
			// A pool smaller than the draw gives all it holds, and a second draw from a pool that
			// is used up adds nothing.
			Ui.Click(pr, "Next");
			Assert.Equal(new[] { "Oak", "Pine", "Rose" }, ((ArrayList)Ui.Item(form).quest.Info["answers"]).Cast<Answer>().Select(a => a.text).OrderBy(a => a));

			Ui.Click(pr, "Next");
			Question paint = Ui.Item(form).quest;
			Assert.Equal("Multiple Response (text)", paint.GetText("questiontype"));
			// Two right answers make a maximum of 10.
			Assert.Equal("10", paint.GetText("maxscore"));
			Assert.Equal("Red, yellow and blue.", paint.GetText("feedback"));
			Assert.Equal("Think of paint.", paint.GetText("hint"));
			Assert.StartsWith("Chapter: Paint", Ui.Find<Label>(pr, l => l.Text.StartsWith("Chapter")).Text);
			// The hint appears as a visible box with "Hint: " before its text.
			Assert.NotNull(Ui.Find<RichTextBox>(pr, r => r.Text == "Hint: Think of paint." && r.Visible));

			// A line of blanks ends a question, an indented tag is read, and the end of the file
			// ends the last question.
			Ui.Click(pr, "Next");
			Assert.Equal(new[] { "SQL" }, ((ArrayList)Ui.Item(form).quest.Info["answers"]).Cast<Answer>().Select(a => a.text));
			Ui.Click(pr, "Next");
			// [DD] makes the last item a DropDown List.
			Assert.Equal("DropDown List", Ui.Item(form).type);
			form.Close();
			Ui.End();
		}

		[Fact]
		public void TheRightChoiceCanStandFirstOrLast()
		{
			// Twenty copies of a two-choice item whose right answer is written second.
			string file = Ui.TestFile("SEQU\n" + string.Concat(Enumerable.Repeat("Pick one.\nNo\n*Yes\n\n", 20)));
			Ui.Begin();
			MainForm form = Ui.Start(file);
			Presenter pr = Ui.Presenter(form);
			int[] places = Enumerable.Range(0, 20).Select(i =>
			{
				Ui.Click(pr, "Next");
				return ((ArrayList)Ui.Item(form).quest.Info["answers"]).Cast<Answer>().ToList().FindIndex(a => a.text == "Yes");
			}).ToArray();
			// Over 20 items the right answer must land both first and second at least once, so the
			// order of answers is not fixed.
			Assert.Equal(new[] { 0, 1 }, places.Distinct().OrderBy(i => i));
			form.Close();
			Ui.End();
		}

		[Fact]
		public void AFileDrawingFromAnEmptyPoolIsRefused()
		{
			// [PB] draws from POOLB, which this file never declares.
			string file = Ui.TestFile("[PB]\nWhich one?\n*This one\n\n");
			Ui.Begin();
			// Both messages are answered with OK: first the one naming illegal tags, then the load
			// failure.
			Ui.Message("illegal tags", "OK");
			Ui.Message("Could not load test from provided file", "OK");
			MainForm form = new MainForm(file);
			form.Show();
			Ui.End();
			// With the file refused, the window stays open without a Presenter, and its status bar
			// says no test is being taken.
			Assert.Equal("Not taking test", form.statusBar.Text);
			Assert.Null(Ui.Presenter(form));
			form.Close();
		}
	}
}
