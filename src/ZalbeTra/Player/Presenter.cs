/*
 * Runs one attempt at a published assessment inside a WinForms panel. Setup builds the controls,
 * may shuffle and trim questions, and fills an ordered list of panels: an optional instructions
 * panel, section panels and question panels. The list is shown one panel at a time in the question
 * area, and a side pane shows score, picture or movie, hints and a countdown. Both constructors
 * must call InitializeComponent before WriteScore, since WriteScore draws its placeholder image
 * from the resource manager made there. Navigation passes through buttonClick: ComputeScore scores
 * the panel being left, NextClicked, PreviousClicked or the combo box move currindex, and
 * WriteScore redraws the side pane. The timer and the Finish, Suspend and Submit buttons all lead
 * to SubmitClicked, which scores the test and hands control back to the host form.
 */
using MyForm;
using FentaDex.Utilities.CompileOptions;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace ZalbeTra.Player
{
  /// <summary>
  /// Holds one attempt's position, timer and reports; currindex and sectionindex both index the
  /// panels list.
  /// </summary>
  public class Presenter : Panel
  {
    private ToolTip tt = new ToolTip();
    /// <summary>
    /// Section report that the side pane's chapter lines refer to; it is replaced whenever a
    /// section or question panel becomes current.
    /// </summary>
    private SectionReport currreport = null;
    private RichTextBox richTextBox;
    /// <summary>
    /// True while the Pause button has stopped the timer; SubmitClicked reads it to decide whether
    /// to resume after a cancelled submit.
    /// </summary>
    private bool paused = false;
    /// <summary>
    /// Remaining time; secs starts at zero, so the first tick borrows a minute, e.g. 0:01:00
    /// becomes 0:00:59.
    /// </summary>
    private int hours = 0;
    private int mins = 0;
    private int secs = 0;
    /// <summary>
    /// Ordered panels for the attempt; entry i appears in the combo box as item i+1.
    /// </summary>
    private ArrayList panels = new ArrayList();
    private int currindex = 0;
    /// <summary>
    /// Position in panels of the last section panel reached, used to detect a move back before that
    /// section's start.
    /// </summary>
    private int sectionindex = 0;
    /// <summary>
    /// Created by both constructors when missing and passed to every question panel.
    /// </summary>
    public string resourcepath = Application.StartupPath + "\\resources\\";
    private Panel panel;
    private Panel panel2;
    private RichTextBox richTextBox2;
    private Panel panel3;
    private Panel panel4;
    private Panel panel5;
    private Button button3;
    private Button button2;
    private Label label;
    private Panel panel6;
    private Panel panel7;
    private Button button;
    private Button button4;
    private Button button6;
    private Button button7;
    private Button button8;
    private ComboBox comboBox;
    private Label timelabel;
    private Label label2;
    private Label label3;
    private Label label4;
    /// <summary>
    /// Stays null unless the assessment is timed, so every Stop call checks for null first.
    /// </summary>
    private Timer timer = null;
    /// <summary>
    /// Set only by the resume constructor; it skips shuffling and makes InitializePanels reuse
    /// saved reports instead of registering new ones.
    /// </summary>
    private bool restartmode = false;
    private Panel panel8;
    private MainMenu mainmenu;
    /// <summary>
    /// Created in InitializeComponent; its "image001" is the placeholder picture used throughout
    /// WriteScore.
    /// </summary>
    private ResourceManager rm = null;
    public MainForm form;
    private PublishedDbase db;
    private OptionsSettings optns;
    private StudentReport studentreport;
    /// <summary>
    /// Host form title captured before " - Currently taking" and the test name are appended to it.
    /// </summary>
    private string formtext;
    private PictureBox pictureBox;
    private IContainer components;
    // One generator for every draw, since generators made within the same clock tick repeat
    // each other's values.
    private Random random = new Random();

    /// <summary>
    /// Resumes a suspended attempt from a saved report, reusing its section reports and its saved
    /// item position.
    /// </summary>
    public Presenter(MainForm aform, PublishedDbase pdb, StudentReport rept)
    {
      // Must be set before Randomize and InitializePanels, which both branch on it.
      this.restartmode = true;
      if (!Directory.Exists(this.resourcepath))
        Directory.CreateDirectory(this.resourcepath);
      this.db = pdb;
      this.optns = pdb.Settings;
      this.form = aform;
      this.formtext = this.form.Text;
      this.studentreport = rept;
      this.currreport = rept.currreport;
      this.InitializeComponent();
      this.Randomize();
      this.SelectQuestions();
      this.InitializePanels();
      // With 12 panels and a saved index of 5, panel 5 (combo item 6) is shown; a saved index of
      // 12 or more falls back to panel 0.
      if (this.panels.Count > rept.currindex)
      {
        this.currindex = rept.currindex;
        this.panel4.Controls.Add((Panel) this.panels[this.currindex]);
        // Previous is enabled past the first item only when feedback is shown, matching
        // NextClicked.
        if (this.currindex > 0)
          this.button3.Enabled = this.optns.showfeedback;
        this.WriteScore();
        this.LoadComboBox();
      }
      else
      {
        this.panel4.Controls.Add((Panel) this.panels[0]);
        this.WriteScore();
        this.LoadComboBox();
      }
      this.Dock = DockStyle.Fill;
      this.AutoScroll = true;
      this.LoadOptions();
      this.UnloadResources();
      this.form.Text = this.formtext + " - Currently taking " + this.db.Name;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Starts a fresh attempt with a new report for the current user; InitializePanels registers
    /// every section and question report into it.
    /// </summary>
    public Presenter(MainForm aform, PublishedDbase pdb)
    {
      if (!Directory.Exists(this.resourcepath))
        Directory.CreateDirectory(this.resourcepath);
      this.db = pdb;
      this.optns = pdb.Settings;
      this.form = aform;
      this.formtext = this.form.Text;
      this.studentreport = new StudentReport(new Student(this.form.curruser.ID, this.form.curruser.fname, this.form.curruser.lname, this.form.curruser.gname), this.db.Name);
      this.InitializeComponent();
      this.Randomize();
      this.SelectQuestions();
      this.InitializePanels();
      // WriteScore reads panels[currindex], so it runs only when at least one panel exists.
      if (this.panels.Count > 0)
      {
        this.panel4.Controls.Add((Panel) this.panels[0]);
        this.WriteScore();
      }
      this.LoadComboBox();
      this.Dock = DockStyle.Fill;
      this.AutoScroll = true;
      this.LoadOptions();
      this.UnloadResources();
      this.form.Text = this.formtext + " - Currently taking " + this.db.Name;
    }

    /// <summary>
    /// Has no body; SubmitClicked calls it before returning control to the host form.
    /// </summary>
    public void Dispose2()
    {
    }

    /// <summary>
    /// Answer choices are always reordered. Question order within a section changes only when the
    /// assessment's randomize setting is on. A resumed attempt keeps its saved order, since its
    /// reports are bound by position.
    /// </summary>
    private void Randomize()
    {
      // A resumed attempt keeps the order it was saved with.
      if (this.restartmode)
        return;
      if (!this.db.Settings.randomize)
      {
        for (int i = 0; i < this.db.Sections.Count; ++i)
        {
          PublishedSection publishedSection = (PublishedSection) this.db.Sections[i];
          for (int j = 0; j < publishedSection.Questions.Count; ++j)
          {
            Question question = (Question) publishedSection.Questions[j];
            this.RandomizeAnswers(question);
          }
        }
      }
      else
      {
        for (int i = 0; i < this.db.Sections.Count; ++i)
        {
          this.form.statusBar.Text = "Randomizing questions and answer choices...";
          PublishedSection publishedSection = (PublishedSection) this.db.Sections[i];
          // Sections with fewer than two questions are skipped in this branch, answers included.
          if (publishedSection.Questions.Count >= 2)
          {
            // With 4 questions, one is removed leaving 3, and Next(0, 4) puts it back at 0 to 3,
            // where 3 appends it.
            for (int j = 0; j < publishedSection.Questions.Count; ++j)
            {
              Question question = (Question) publishedSection.Questions[j];
              this.RandomizeAnswers(question);
              // Each question is taken out and put back at a random position, the last one included.
              // Later iterations can meet a question that was already moved, so some questions may
              // move more than once.
              publishedSection.Questions.RemoveAt(j);
              publishedSection.Questions.Insert(this.random.Next(0, publishedSection.Questions.Count + 1), question);
            }
          }
        }
      }
    }

    /// <summary>
    /// Moves only the last answer choice to a random position. Free-text, drop, numeric and
    /// explanation question types are left alone, because the order of their answers carries
    /// meaning.
    /// </summary>
    private void RandomizeAnswers(Question qt)
    {
      try
      {
        // Questions without an answers entry are left as they are.
        if (!qt.Info.ContainsKey("answers"))
          return;
        if (qt.GetText("questiontype").StartsWith("Fill in") || qt.GetText("questiontype") == "Short Answer" || (qt.GetText("questiontype") == "Essay" || qt.GetText("questiontype").StartsWith("Drop")) || qt.GetText("questiontype").StartsWith("Numeric") || qt.GetText("questiontype") == "Explanation")
          return;
        ArrayList answers = (ArrayList) qt.Info["answers"];
        // With fewer than two answers there is nothing to move.
        if (answers.Count < 2)
          return;
        // For A, B, C, D, D is removed, and Next(0, 4) reinserts it at 0 to 3 while A, B, C keep
        // their relative order.
        Answer answer = (Answer) answers[answers.Count - 1];
        answers.RemoveAt(answers.Count - 1);
        answers.Insert(this.random.Next(0, answers.Count + 1), answer);
        qt.Info["answers"] = answers;
      }
      catch (Exception)
      {
        // Reached on any exception above, such as the answers entry not being an ArrayList.
        MessageBox.Show("The question " + qt.GetText("questiontext") + " does not have answer choices", "PTS");
      }
    }

    private void SelectQuestions()
    {
      if (this.form.prefs.teston.ToString() != "I'll choose")
        return;
      this.form.statusBar.Text = "Selecting questions...";
      for (int i = 0; i < this.db.Sections.Count; ++i)
      {
        PublishedSection publishedSection = (PublishedSection) this.db.Sections[i];
        int maxQuestions = publishedSection.MaxQuestions;
        // With 10 questions and MaxQuestions 6, four uniformly drawn questions are removed; a zero
        // or negative count removes none.
        int removals = publishedSection.Questions.Count - maxQuestions;
        for (int j = 0; j < removals; ++j)
        {
          publishedSection.Questions.RemoveAt(this.random.Next(0, publishedSection.Questions.Count));
        }
      }
    }

    /// <summary>
    /// Appends after existing items; the text is the number, three spaces and the panel's ToString,
    /// which comboBoxSelectedIndexChanged parses back from the first four characters.
    /// </summary>
    private void LoadComboBox()
    {
      for (int index = 0; index < this.panels.Count; ++index)
        this.comboBox.Items.Add((index + 1).ToString() + "   " + this.panels[index]);
    }

    private void UnloadResources()
    {
    }

    /// <summary>
    /// Returns to the first panel; currindex is set before SelectedItem so the combo handler sees
    /// the same item and returns early.
    /// </summary>
    public void Review()
    {
      this.panel4.Controls.Clear();
      this.panel4.Controls.Add((Panel) this.panels[0]);
      this.currindex = 0;
      this.WriteScore();
      this.comboBox.SelectedItem = (this.currindex + 1).ToString() + "   " + this.panels[this.currindex];
      if (this.panels.Count > 0)
        this.button4.Text = "Next";
      else
        this.button4.Text = "Submit";
      this.button3.Enabled = false;
    }

    /// <summary>
    /// Keeps non-question panels and only question panels scoring below 5, then shows the first
    /// remaining panel.
    /// </summary>
    public void ReviewIncorrect()
    {
      for (int index = 0; index < this.panels.Count; ++index)
      {
        if (this.panels[index] is QuestionPanel)
        {
          if ((this.panels[index] as QuestionPanel).qreport.score >= 5)
          {
            this.panels.RemoveAt(index);
            // Stepping back after RemoveAt keeps the next panel, which has shifted into this slot,
            // from being skipped.
            --index;
          }
        }
        // The combo list is rebuilt on each pass so its numbers follow the shrinking list.
        this.comboBox.Items.Clear();
        this.LoadComboBox();
      }
      if (this.panels.Count > 0)
      {
        this.panel4.Controls.Clear();
        this.panel4.Controls.Add((Panel) this.panels[0]);
        this.currindex = 0;
        this.WriteScore();
        this.comboBox.SelectedItem = (this.currindex + 1).ToString() + "   " + this.panels[this.currindex];
        if (this.currindex == this.panels.Count - 1)
          this.button4.Text = "Submit";
        else
          this.button4.Text = "Next";
      }
      else
        this.button4.Text = "Submit";
      if (this.currindex != 0)
        return;
      this.button3.Enabled = false;
    }

    /// <summary>
    /// Applies the assessment's display settings and, for timed tests, starts the countdown.
    /// </summary>
    private void LoadOptions()
    {
      this.form.statusBar.Text = "Loading resources...";
      if (!this.optns.showfeedback)
        this.button2.Enabled = false;
      // Pause ends up enabled exactly when the test is timed, since this assignment decides its
      // state.
      this.button2.Enabled = this.optns.timeassessment;
      this.tt.SetToolTip(this.button3, this.optns.previousbutton);
      this.tt.SetToolTip(this.button4, this.optns.nextbutton);
      this.label2.Visible = this.optns.showfeedback;
      this.richTextBox.Visible = this.optns.showfeedback;
      this.comboBox.Enabled = this.optns.showfeedback;
      this.panel4.BackColor = this.optns.qpagebackcolor;
      this.label2.BackColor = this.optns.scorespagebackcolor;
      // Without feedback the score label and hint box are taken out of their panels, not just
      // hidden.
      if (!this.optns.showfeedback)
      {
        this.panel5.Controls.Remove(this.label2);
        this.panel6.Controls.Remove(this.richTextBox);
      }
      this.button3.BackColor = this.optns.buttonsbackcolor;
      this.button4.BackColor = this.optns.buttonsbackcolor;
      this.panel6.BackColor = this.optns.feedbackpagebackcolor;
      this.timelabel.BackColor = this.optns.feedbackpagebackcolor;
      this.label4.BackColor = this.optns.feedbackpagebackcolor;
      this.button6.Enabled = this.db.Settings.allowsuspension;
      // Untimed tests keep a null timer and the "Not Timed" label.
      if (!this.optns.timeassessment)
        return;
      this.timer = new Timer();
      this.timer.Interval = 1000;
      this.timer.Tick += new EventHandler(this.timerTick);
      // int.Parse throws on text that is not a whole number; seconds always start at zero.
      this.hours = int.Parse(this.optns.hours);
      this.mins = int.Parse(this.optns.minutes);
      this.WriteTime();
      this.timer.Start();
    }

    /// <summary>
    /// Called before leaving a panel: keeps the section tracking current, scores a question panel
    /// and refreshes the section and overall totals.
    /// </summary>
    private void ComputeScore()
    {
      Panel panel = (Panel) this.panels[this.currindex];
      if (panel is SectionPanel)
      {
        this.sectionindex = this.currindex;
        this.currreport = (panel as SectionPanel).sreport;
      }
      // Landing before the tracked section's start means the user moved back into an earlier
      // section, so the previous report and its position are taken.
      if (this.currindex < this.sectionindex)
      {
        this.currreport = this.studentreport.PreviousReport(this.currreport);
        this.sectionindex = this.currreport.index;
      }
      if (panel is QuestionPanel)
      {
        (panel as QuestionPanel).ComputeScore();
        this.currreport.UpdateScore();
        this.studentreport.UpdateScore();
      }
      // Refreshes the section total even for non-question panels, when a section report is known.
      if (this.currreport != null)
        this.currreport.UpdateScore();
      this.studentreport.UpdateScore();
    }

    /// <summary>
    /// Passes timed as true so SubmitClicked skips the confirmation prompt.
    /// </summary>
    private void TimeHasEnded()
    {
      this.timer.Stop();
      this.SubmitClicked(true);
    }

    /// <summary>
    /// Counts down one second per tick with borrowing, e.g. 1:00:00 becomes 0:59:59; at 0:00:00 it
    /// submits instead.
    /// </summary>
    private void timerTick(object sender, EventArgs e)
    {
      if (this.secs <= 0)
      {
        if (this.mins <= 0)
        {
          if (this.hours <= 0)
          {
            this.TimeHasEnded();
            return;
          }
          this.secs = 59;
          this.mins = 59;
          --this.hours;
        }
        else
        {
          this.secs = 59;
          --this.mins;
        }
      }
      else
        --this.secs;
      this.WriteTime();
    }

    /// <summary>
    /// Pads each part to two digits, e.g. 1, 5 and 9 give "01:05:09"; hours of 100 or more show in
    /// full.
    /// </summary>
    private void WriteTime()
    {
      string secondsText;
      if (this.secs < 10)
        secondsText = "0" + this.secs.ToString();
      else
        secondsText = this.secs.ToString();
      string minutesText;
      if (this.mins < 10)
        minutesText = "0" + this.mins.ToString();
      else
        minutesText = this.mins.ToString();
      string hoursText;
      if (this.hours < 10)
        hoursText = "0" + this.hours.ToString();
      else
        hoursText = this.hours.ToString();
      this.timelabel.Text = "Time Remaining: " + hoursText + ":" + minutesText + ":" + secondsText;
    }

    /// <summary>
    /// Redraws the side pane for the current panel: clears hint, picture and buttons, then fills
    /// them for an instructions or question panel.
    /// </summary>
    private void WriteScore()
    {
      Panel panel = (Panel) this.panels[this.currindex];
      this.richTextBox.Clear();
      this.label3.Controls.Clear();
      this.label3.Image = null;
      this.button7.Enabled = false;
      this.button8.Text = "Enlarge Picture";
      this.button8.Enabled = false;
      // label4 ("Click Launch Movie") is in panel5 only while a movie item is shown.
      if (this.panel5.Controls.Contains(this.label4))
        this.panel5.Controls.Remove(this.label4);
      int itemNumber = 0;
      string itemScore = "N/A";
      if (panel is DbasePanel)
      {
        this.label2.Text = "Current Test: " + this.studentreport.astname;
        this.pictureBox.Image = null;
        // The instructions panel shows the placeholder image and the test name.
        this.pictureBox.Image = (Image) this.rm.GetObject("image001");
        this.label3.Controls.Add(this.pictureBox);
      }
      else
      {
        if (panel is SectionPanel)
        {
          this.sectionindex = this.currindex;
          this.currreport = (panel as SectionPanel).sreport;
        }
        if (panel is QuestionPanel)
        {
          this.button7.Enabled = true;
          QuestionPanel questionPanel = panel as QuestionPanel;
          this.button8.Enabled = questionPanel.HasPicture();
          // The second assignment replaces the first, so Enlarge/Launch is enabled only for
          // questions with media.
          this.button8.Enabled = questionPanel.HasMedia();
          // The report comes from the question's own section index, so chapter lines match the
          // question even after jumps.
          this.currreport = (SectionReport) this.studentreport.sreports[questionPanel.sectionindex];
          // Unanswered items show their status text in place of a score.
          if (questionPanel.qreport.status != "Answered")
            itemScore = questionPanel.qreport.status;
          else
            itemScore = questionPanel.GetScore();
          // Item numbers count within the section, starting at 1.
          itemNumber = questionPanel.index + 1;
          if (questionPanel.HasMedia())
          {
            try
            {
              this.button8.Text = "Launch Movie";
              this.label3.Controls.Clear();
              this.pictureBox.Image = null;
              this.pictureBox.Image = (Image) this.rm.GetObject("image001");
              this.label3.Controls.Add(this.pictureBox);
              if (!this.panel5.Controls.Contains(this.label4))
                this.panel5.Controls.Add(this.label4);
            }
            catch (Exception)
            {
              this.label3.Controls.Clear();
              this.pictureBox.Image = null;
              this.pictureBox.Image = (Image) this.rm.GetObject("image001");
              this.label3.Controls.Add(this.pictureBox);
            }
          }
          else if (questionPanel.HasPicture())
          {
            try
            {
              this.pictureBox.Image = null;
              this.pictureBox.Image = Image.FromFile(questionPanel.GetPicture());
              this.label3.Controls.Add(this.pictureBox);
            }
            catch (Exception)
            {
              this.label3.Controls.Clear();
              this.pictureBox.Image = null;
              this.pictureBox.Image = (Image) this.rm.GetObject("image001");
              this.label3.Controls.Add(this.pictureBox);
              MessageBox.Show("The picture file " + questionPanel.GetPicture() + " could not be loaded", "PTS");
            }
          }
          else
          {
            this.pictureBox.Image = null;
            this.pictureBox.Image = (Image) this.rm.GetObject("image001");
            this.label3.Controls.Add(this.pictureBox);
          }
          this.label3.Text = "";
          // ReadOnly is lifted only to insert text at the caret; the box was cleared above, so
          // this replaces the hint.
          this.richTextBox.ReadOnly = false;
          this.richTextBox.SelectedText = questionPanel.GetInformation();
          this.richTextBox.ReadOnly = true;
        }
        // Instructions-only or section-less positions leave the chapter lines unchanged.
        if (this.currreport == null)
          return;
        string title = this.currreport.title;
        // Titles over 33 characters keep 30 plus "...", so a 40-character title shows as 33; one
        // of exactly 33 stays whole.
        if (title.Length > 33)
          title = title.Substring(0, 30) + "...";
        this.label2.Text = "Chapter: " + title + "\nItem " + itemNumber.ToString() + " of " + this.currreport.numofquests + "\nItem Score: " + itemScore + "\nChapter Score: " + this.currreport.score.ToString() + "\nTotal Score: " + this.studentreport.TotalScore() + "\nPercent Score: " + this.studentreport.GetScore();
      }
    }

    /// <summary>
    /// Same section tracking as ComputeScore, then attaches the question's movie or picture label
    /// and appends its information to the hint box.
    /// </summary>
    private void CheckPanelType()
    {
      Panel panel = (Panel) this.panels[this.currindex];
      if (panel is SectionPanel)
      {
        this.sectionindex = this.currindex;
        this.currreport = (panel as SectionPanel).sreport;
      }
      if (this.currindex < this.sectionindex)
      {
        this.currreport = this.studentreport.PreviousReport(this.currreport);
        this.sectionindex = this.currreport.index;
      }
      if (!(panel is QuestionPanel))
        return;
      QuestionPanel questionPanel = panel as QuestionPanel;
      if (questionPanel.MovieLabel != null)
        this.label3.Controls.Add(questionPanel.MovieLabel);
      else if (questionPanel.PictureLabel != null)
        this.label3.Controls.Add(questionPanel.picturelabel);
      this.richTextBox.ReadOnly = false;
      this.richTextBox.SelectedText = questionPanel.GetInformation();
      this.richTextBox.ReadOnly = true;
    }

    private void ShowQuestionInfo()
    {
      Panel panel = (Panel) this.panels[this.currindex];
      if (!(panel is QuestionPanel))
        return;
      (panel as QuestionPanel).ShowQuestionInfo();
    }

    /// <summary>
    /// Asks the host form to update its text and shows it again.
    /// </summary>
    private void formClosing(object sender, CancelEventArgs e)
    {
      this.form.UpdateText();
      this.form.Show();
    }

    /// <summary>
    /// Builds the panels list and links panels to reports; with instructions, a described first
    /// section of 3 questions and an undescribed second of 2, it yields 7 panels.
    /// </summary>
    private void InitializePanels()
    {
      this.form.statusBar.Text = "Loading questions...";
      // Instructions of five characters or fewer get no panel.
      if (this.db.Settings.instructions.Length > 5)
      {
        DbasePanel dbasePanel = new DbasePanel(this.db.Settings.instructions, this.db.Name);
        if (this.form.prefs.exclude)
          dbasePanel.Font = this.form.prefs.font;
        this.panels.Add(dbasePanel);
      }
      for (int i = 0; i < this.db.Sections.Count; ++i)
      {
        PublishedSection publishedSection = (PublishedSection) this.db.Sections[i];
        SectionPanel sectionPanel = new SectionPanel(publishedSection, i, this.optns.questionnumbring);
        // An undescribed section gets no panel, but its report is still registered or restored
        // below.
        if (publishedSection.Description != null && publishedSection.Description.Length > 10)
          this.panels.Add(sectionPanel);
        // Saved reports are matched by section and question position, which is why Randomize skips
        // resumed attempts.
        if (this.restartmode)
          sectionPanel.sreport = (SectionReport) this.studentreport.sreports[i];
        else
          this.studentreport.AddReport(sectionPanel.sreport);
        for (int j = 0; j < publishedSection.Questions.Count; ++j)
        {
          this.form.statusBar.Text = "Loading questions for chapter " + (i + 1).ToString() + ": " + (j + 1).ToString() + " of " + publishedSection.Questions.Count + "...";
          Question thisquestion = (Question) publishedSection.Questions[j];
          QuestionPanel questionPanel;
          if (this.restartmode)
          {
            questionPanel = new QuestionPanel(thisquestion, j, i, this.resourcepath, (QuestionReport) sectionPanel.sreport.qreports[j], this.optns.questionnumbring);
          }
          else
          {
            questionPanel = new QuestionPanel(thisquestion, j, i, this.resourcepath, this.optns.questionnumbring);
            sectionPanel.sreport.AddReport(questionPanel.qreport);
            // The font preference is applied only to newly built question panels.
            if (this.form.prefs.exclude)
              questionPanel.rtb.Font = this.form.prefs.font;
          }
          this.panels.Add(questionPanel);
        }
      }
    }

    /// <summary>
    /// Scores the current question and refreshes the section and overall totals without the section
    /// tracking ComputeScore does.
    /// </summary>
    private void ScoreCurrentItem()
    {
      Panel panel = (Panel) this.panels[this.currindex];
      if (!(panel is QuestionPanel))
        return;
      (panel as QuestionPanel).ComputeScore();
      this.currreport.UpdateScore();
      this.studentreport.UpdateScore();
    }

    /// <summary>
    /// Scores the current item, then pauses the timer through the Pause button handler while the
    /// confirmation is shown, unless it is paused already. Answering No resumes the timer only
    /// when this call paused it.
    /// </summary>
    private void SubmitClicked(bool timed)
    {
      this.ScoreCurrentItem();
      // Local snapshot of the field, taken before the Pause handler below flips it.
      bool paused = this.paused;
      if (!paused)
        this.buttonClick(this.button2, null);
      if (!timed && MessageBox.Show("Are you sure you want to end this quizz", "PTS", MessageBoxButtons.YesNo) == DialogResult.No)
      {
        if (!paused)
          this.buttonClick(this.button2, null);
      }
      else
      {
        if (timed)
          MessageBox.Show("The time allocated for this test has expired.", "PTS", MessageBoxButtons.OK, MessageBoxIcon.Information);
        // The timer is null for untimed tests.
        if (this.timer != null)
          this.timer.Stop();
        this.ComputeScore();
        // Without feedback the test ends here, with no score or report shown.
        if (!this.optns.showfeedback)
        {
          this.form.SubmitClicked();
          return;
        }
        RetakeForm retakeForm = new RetakeForm(this.form, this);
        if (MessageBox.Show("Your final score for this quizz is " + this.studentreport.GetScore() + ". Do you want to view/print your report?", "PTS", MessageBoxButtons.YesNo) == DialogResult.Yes)
        {
          this.form.statusBar.Text = "Generating score report...";
          // The report RTF is loaded into a temporary box and its Rtf copied into the retake form.
          RichTextBox richTextBox = new RichTextBox();
          richTextBox.AutoSize = true;
          richTextBox.SelectedRtf = this.studentreport.ToString();
          retakeForm.richTextBox.SelectedRtf = richTextBox.Rtf;
          retakeForm.ShowDialog();
          // When the retake form does not ask to dispose, the presenter stays open with the timer
          // stopped.
          if (!retakeForm.dispose)
            return;
          if (this.timer != null)
            this.timer.Stop();
          this.Dispose2();
          this.form.SubmitClicked();
        }
        else
        {
          if (this.timer != null)
            this.timer.Stop();
          this.Dispose2();
          this.form.SubmitClicked();
        }
      }
    }

    private void label3DoubleClick(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// One handler for every button, dispatched by sender.
    /// </summary>
    private void buttonClick(object sender, EventArgs e)
    {
      if (sender == this.button4)
      {
        if (this.button4.Text == "Submit")
          this.SubmitClicked(false);
        else
        {
          // The item being left is scored before moving, then the side pane is drawn for the new
          // item.
          this.ComputeScore();
          this.NextClicked();
          this.WriteScore();
        }
      }
      else if (sender == this.button6)
      {
        // With autorecovery on, the current position and report are stored for the resume
        // constructor, which reads them back from the report.
        if (this.form.curruser.prefs.autorecovery)
        {
          this.studentreport.currindex = this.currindex;
          this.studentreport.currreport = this.currreport;
          this.form.curruser.asts.Add(new AssessmentInfo(this.db, this.studentreport));
        }
        this.SubmitClicked(false);
      }
      else if (sender == this.button3)
      {
        // Moving back does not score the item being left.
        this.PreviousClicked();
        this.WriteScore();
      }
      else if (sender == this.button2)
      {
        // Pause does nothing for untimed tests.
        if (this.timer == null)
          return;
        if (this.paused)
        {
          this.paused = false;
          this.button2.Text = "Pause";
          this.timer.Start();
        }
        else
        {
          this.paused = true;
          this.button2.Text = "Restart";
          this.timer.Stop();
        }
      }
      else if (sender == this.button)
      {
        this.SubmitClicked(false);
      }
      else
      {
        if (sender == this.button8)
        {
          Panel panel = (Panel) this.panels[this.currindex];
          // Acts only while the button reads "Launch Movie", set by WriteScore for media
          // questions.
          if (!this.button8.Text.StartsWith("Launch"))
            return;
          if (panel is QuestionPanel)
          {
            try
            {
              // Opens the movie path with the shell's default program.
              Process.Start((panel as QuestionPanel).GetMovie());
            }
            catch (Exception)
            {
              MessageBox.Show("The movie file " + (panel as QuestionPanel).GetMovie() + " could not be opened", "PTS");
            }
          }
        }
        else
        {
          if (sender != this.button7)
            return;
          Panel panel = (Panel) this.panels[this.currindex];
          if (!(panel is QuestionPanel))
            return;
          QuestionPanel questionPanel = panel as QuestionPanel;
          // Scores the item and shows its feedback without refreshing section or overall totals.
          questionPanel.ComputeScore();
          questionPanel.ShowFeedback();
        }
      }
    }

    /// <summary>
    /// Advances one panel and switches Next to Submit at the last one.
    /// </summary>
    private void NextClicked()
    {
      // Each Click handler is removed and added back around the switch, so a button that starts
      // with one subscription ends with one.
      this.button4.Click -= new EventHandler(this.buttonClick);
      this.button3.Click -= new EventHandler(this.buttonClick);
      // Leaving the first panel enables Previous only when feedback is shown.
      if (this.currindex == 0)
        this.button3.Enabled = this.optns.showfeedback;
      if (this.currindex < this.panels.Count - 1)
      {
        this.panel4.Controls.Clear();
        this.panel4.Controls.Add((Panel) this.panels[this.currindex + 1]);
        // currindex is advanced before SelectedItem is set, so the combo handler sees the same
        // item and returns early.
        ++this.currindex;
        this.comboBox.SelectedItem = (this.currindex + 1).ToString() + "   " + this.panels[this.currindex];
      }
      if (this.currindex == this.panels.Count - 1)
        this.button4.Text = "Submit";
      this.button4.Click += new EventHandler(this.buttonClick);
      this.button3.Click += new EventHandler(this.buttonClick);
    }

    /// <summary>
    /// Steps back one panel, disabling Previous at the first panel and restoring Next.
    /// </summary>
    private void PreviousClicked()
    {
      this.button4.Click -= new EventHandler(this.buttonClick);
      this.button3.Click -= new EventHandler(this.buttonClick);
      if (this.currindex > 0)
      {
        this.panel4.Controls.Clear();
        this.panel4.Controls.Add((Panel) this.panels[this.currindex - 1]);
        --this.currindex;
        this.comboBox.SelectedItem = (this.currindex + 1).ToString() + "   " + this.panels[this.currindex];
      }
      if (this.currindex == 0)
        this.button3.Enabled = false;
      if (this.currindex < this.panels.Count - 1)
        this.button4.Text = "Next";
      this.button4.Click += new EventHandler(this.buttonClick);
      this.button3.Click += new EventHandler(this.buttonClick);
    }

    private void label2Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Jumps to the chosen item after scoring the current one.
    /// </summary>
    private void comboBoxSelectedIndexChanged(object sender, EventArgs e)
    {
      if (this.comboBox.SelectedItem.ToString() == "Go to item")
        return;
      // "12   Question" gives "12  ", which trims to 12.
      int itemNumber = int.Parse(this.comboBox.SelectedItem.ToString().Substring(0, 4).Trim());
      // Selections made by the navigation code match currindex + 1 and end here.
      if (itemNumber == this.currindex + 1)
        return;
      this.ComputeScore();
      this.panel4.Controls.Clear();
      this.panel4.Controls.Add((Panel) this.panels[itemNumber - 1]);
      this.currindex = itemNumber - 1;
      if (this.currindex + 1 == this.panels.Count)
        this.button4.Text = "Submit";
      else
        this.button4.Text = "Next";
      // Previous is enabled off the first panel only when feedback is shown.
      if (this.currindex == 0)
        this.button3.Enabled = false;
      else
        this.button3.Enabled = this.optns.showfeedback;
      this.WriteScore();
    }

    /// <summary>
    /// Builds the layout: a left column with picture area, buttons, hint and score panels, and a
    /// right area with the question panel above the navigation bar.
    /// </summary>
    private void InitializeComponent()
    {
      this.rm = new ResourceManager("images", Assembly.GetExecutingAssembly());
      this.panel = new Panel();
      this.panel8 = new Panel();
      this.richTextBox2 = new RichTextBox();
      this.panel5 = new Panel();
      this.panel6 = new Panel();
      this.panel7 = new Panel();
      this.label = new Label();
      this.panel2 = new Panel();
      this.label2 = new Label();
      this.label3 = new Label();
      this.pictureBox = new PictureBox();
      this.panel4 = new Panel();
      this.panel3 = new Panel();
      this.label4 = new Label();
      this.timelabel = new Label();
      this.comboBox = new ComboBox();
      this.button8 = new Button();
      this.button7 = new Button();
      this.button6 = new Button();
      this.button4 = new Button();
      this.button = new Button();
      this.button2 = new Button();
      this.button3 = new Button();
      this.richTextBox = new RichTextBox();
      this.mainmenu = new MainMenu();
      this.panel.SuspendLayout();
      this.panel8.SuspendLayout();
      this.panel5.SuspendLayout();
      this.panel6.SuspendLayout();
      this.panel7.SuspendLayout();
      this.panel2.SuspendLayout();
      this.panel3.SuspendLayout();
      this.panel4.SuspendLayout();
      this.SuspendLayout();
      this.panel.BackColor = Color.Teal;
      this.panel.Controls.Add(this.panel8);
      this.panel.Controls.Add(this.panel7);
      this.panel.Controls.Add(this.panel6);
      this.panel.Controls.Add(this.panel5);
      this.panel.Dock = DockStyle.Left;
      this.panel.Location = new Point(0, 0);
      this.panel.Name = "panel";
      this.panel.Size = new Size(264, 397);
      this.panel.TabIndex = 0;
      this.panel8.BackColor = Color.Aqua;
      this.panel8.Controls.Add(this.label3);
      this.panel8.Dock = DockStyle.Fill;
      this.panel8.Location = new Point(0, 0);
      this.panel8.Name = "panel8";
      this.panel8.Size = new Size(264, 129);
      this.panel8.TabIndex = 3;
      this.richTextBox2.BorderStyle = BorderStyle.None;
      this.richTextBox2.Dock = DockStyle.Fill;
      this.richTextBox2.Location = new Point(0, 0);
      this.richTextBox2.Name = "richTextBox2";
      this.richTextBox2.ReadOnly = true;
      this.richTextBox2.ShowSelectionMargin = true;
      this.richTextBox2.Size = new Size(342, 347);
      this.richTextBox2.TabIndex = 0;
      this.richTextBox2.Text = "richTextBox2";
      this.panel5.BackColor = SystemColors.Control;
      this.panel5.Controls.Add(this.label2);
      this.panel5.Controls.Add(this.timelabel);
      this.panel5.Controls.Add(this.label);
      this.panel5.Dock = DockStyle.Bottom;
      this.panel5.Location = new Point(0, 251);
      this.panel5.Name = "panel5";
      this.panel5.Size = new Size(264, 156);
      this.panel5.TabIndex = 0;
      this.panel6.Controls.Add(this.richTextBox);
      this.panel6.Dock = DockStyle.Bottom;
      this.panel6.Location = new Point(0, 185);
      this.panel6.Name = "panel6";
      this.panel6.Size = new Size(264, 66);
      this.panel6.TabIndex = 1;
      this.panel7.BackColor = Color.Indigo;
      this.panel7.Controls.Add(this.button8);
      this.panel7.Controls.Add(this.button7);
      this.panel7.Controls.Add(this.button2);
      this.panel7.Controls.Add(this.button);
      this.panel7.Dock = DockStyle.Bottom;
      this.panel7.ForeColor = SystemColors.ActiveCaptionText;
      this.panel7.Location = new Point(0, 129);
      this.panel7.Name = "panel7";
      this.panel7.Size = new Size(264, 56);
      this.panel7.TabIndex = 2;
      this.label.BackColor = Color.Black;
      this.label.Dock = DockStyle.Bottom;
      this.label.Location = new Point(0, 131);
      this.label.Name = "label";
      this.label.Size = new Size(264, 24);
      this.label.TabIndex = 0;
      this.label.Text = "label";
      this.panel2.Controls.Add(this.panel4);
      this.panel2.Controls.Add(this.panel3);
      this.panel2.Dock = DockStyle.Fill;
      this.panel2.Location = new Point(264, 0);
      this.panel2.Name = "panel2";
      this.panel2.Size = new Size(344, 397);
      this.panel2.TabIndex = 1;
      this.label2.Dock = DockStyle.Top;
      this.label2.Font = new Font("Tahoma", 9.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.label2.Location = new Point(0, 30);
      this.label2.Name = "label2";
      this.label2.Size = new Size(264, 100);
      this.label2.TabIndex = 1;
      this.label2.Click += new EventHandler(this.label2Click);
      this.label3.Dock = DockStyle.Fill;
      this.label3.ImageAlign = ContentAlignment.MiddleCenter;
      this.label3.Location = new Point(0, 0);
      this.label3.Name = "label3";
      this.label3.Size = new Size(264, 129);
      this.label3.TabIndex = 0;
      this.label3.Text = "No Pictures/Multimedia";
      this.label3.TextAlign = ContentAlignment.MiddleCenter;
      this.label3.DoubleClick += new EventHandler(this.label3DoubleClick);
      this.pictureBox.Dock = DockStyle.Fill;
      this.pictureBox.Image = (Image) this.rm.GetObject("image001");
      this.pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
      this.label3.Controls.Add(this.pictureBox);
      this.panel4.BackColor = Color.White;
      this.panel4.BorderStyle = BorderStyle.FixedSingle;
      this.panel4.Dock = DockStyle.Fill;
      this.panel4.Location = new Point(0, 0);
      this.panel4.Name = "panel4";
      this.panel4.Size = new Size(344, 349);
      this.panel4.TabIndex = 1;
      this.panel3.BackColor = Color.DarkBlue;
      this.panel3.BorderStyle = BorderStyle.FixedSingle;
      this.panel3.Controls.Add(this.button4);
      this.panel3.Controls.Add(this.button3);
      this.panel3.Controls.Add(this.comboBox);
      this.panel3.Dock = DockStyle.Bottom;
      this.panel3.Location = new Point(0, 349);
      this.panel3.Name = "panel3";
      this.panel3.Size = new Size(344, 48);
      this.panel3.TabIndex = 0;
      this.label4.Dock = DockStyle.Top;
      this.label4.Font = new Font("Tahoma", 9.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.label4.Location = new Point(0, 0);
      this.label4.Name = "label4";
      this.label4.Size = new Size(264, 20);
      this.label4.TabIndex = 3;
      this.label4.Text = "Click Launch Movie to play movie";
      this.timelabel.Dock = DockStyle.Top;
      this.timelabel.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.timelabel.ForeColor = SystemColors.HotTrack;
      this.timelabel.Location = new Point(0, 0);
      this.timelabel.Name = "timelabel";
      this.timelabel.Size = new Size(264, 28);
      this.timelabel.TabIndex = 2;
      this.timelabel.Text = "Not Timed";
      this.timelabel.TextAlign = ContentAlignment.MiddleCenter;
      this.timelabel.Font = new Font("Tahoma", 9.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.button6.Location = new Point(176, 0);
      this.button6.Name = "button6";
      this.button6.TabIndex = 3;
      this.button6.Text = "Suspend";
      this.button6.Enabled = false;
      this.button6.FlatStyle = FlatStyle.System;
      this.button6.Click += new EventHandler(this.buttonClick);
      this.button4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.button4.BackColor = Color.Silver;
      this.button4.Cursor = Cursors.Hand;
      this.button4.Location = new Point(228, 2);
      this.button4.Name = "button4";
      this.button4.Size = new Size(88, 23);
      this.button4.TabIndex = 3;
      this.button4.Text = "Next";
      this.button4.FlatStyle = FlatStyle.System;
      this.button4.Click += new EventHandler(this.buttonClick);
      this.button.Location = new Point(5, 0);
      this.button.Width = 120;
      this.button.Name = "button";
      this.button.TabIndex = 0;
      this.button.Text = "Finish";
      this.button.FlatStyle = FlatStyle.System;
      this.button.Click += new EventHandler(this.buttonClick);
      this.button2.Location = new Point(135, 0);
      this.button2.Name = "button2";
      this.button2.Width = 120;
      this.button2.TabIndex = 1;
      this.button2.Text = "Pause";
      this.button2.Enabled = false;
      this.button2.FlatStyle = FlatStyle.System;
      this.button2.Click += new EventHandler(this.buttonClick);
      this.button3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.button3.BackColor = Color.Silver;
      this.button3.Cursor = Cursors.Hand;
      this.button3.Location = new Point(135, 2);
      this.button3.Name = "button3";
      this.button3.Size = new Size(88, 23);
      this.button3.TabIndex = 2;
      this.button3.Text = "Previous";
      this.button3.FlatStyle = FlatStyle.System;
      this.button3.Click += new EventHandler(this.buttonClick);
      this.button3.Enabled = false;
      this.button7.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.button7.Location = new Point(5, 32);
      this.button7.Name = "button7";
      this.button7.TabIndex = 2;
      this.button7.Text = "Check Answer";
      this.button7.Width = 120;
      this.button7.FlatStyle = FlatStyle.System;
      this.button7.Click += new EventHandler(this.buttonClick);
      this.button8.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.button8.Location = new Point(135, 32);
      this.button8.Name = "button8";
      this.button8.Width = 120;
      this.button8.TabIndex = 2;
      this.button8.Text = "Enlarge Pic";
      this.button8.FlatStyle = FlatStyle.System;
      this.button8.Click += new EventHandler(this.buttonClick);
      this.comboBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      this.comboBox.Items.AddRange(new object[1]
      {
        "Go to item"
      });
      this.comboBox.Location = new Point(42, 2);
      this.comboBox.Name = "comboBox";
      this.comboBox.Size = new Size(88, 21);
      this.comboBox.TabIndex = 15;
      this.comboBox.DropDownWidth = 300;
      this.comboBox.SelectedIndex = 0;
      this.comboBox.SelectedIndexChanged += new EventHandler(this.comboBoxSelectedIndexChanged);
      this.richTextBox.BorderStyle = BorderStyle.None;
      this.richTextBox.Dock = DockStyle.Fill;
      this.richTextBox.Location = new Point(0, 0);
      this.richTextBox.Name = "richTextBox";
      this.richTextBox.ReadOnly = true;
      this.richTextBox.Size = new Size(264, 56);
      this.richTextBox.TabIndex = 0;
      this.richTextBox.Text = "Hint:";
      this.ClientSize = new Size(608, 397);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.panel);
      this.panel.ResumeLayout(false);
      this.panel8.ResumeLayout(false);
      this.panel5.ResumeLayout(false);
      this.panel6.ResumeLayout(false);
      this.panel7.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.panel3.ResumeLayout(false);
      this.panel4.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    public void Run()
    {
    }
  }
}
