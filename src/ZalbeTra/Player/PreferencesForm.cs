/*
 * Edits a Preferences object in a dialog. The constructor copies each preference into its control
 * and keeps a separate copy of the font. OK copies every control and that font back into the same
 * object. Cancel closes without writing anything, so a font chosen in the Font dialog is lost as
 * well.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalbeTra.Player.Settings;

namespace ZalbeTra.Player
{
	/// <summary>
	/// Test Options: edits the preferences the program reads. OK writes the controls into the
	/// Preferences object it was given; Cancel leaves it as it was.
	/// </summary>
	public class PreferencesForm:Form
	{
		private GroupBox groupBox;
		private GroupBox groupBox2;
		private ComboBox comboBox;
		private Label label;
		private NumericUpDown numericUpDown;
		private CheckBox checkBox;
		private Label label2;
		private NumericUpDown numericUpDown2;
		private Label label3;
		private NumericUpDown numericUpDown3;
		private CheckBox checkBox2;
		private Button button3;
		private Button button;
		private Button button2;
		private FontDialog fontDialog;
		private Preferences prefs;
		private MainForm form;
		private Font font;

		public PreferencesForm(Preferences aprefs, MainForm aform)
		{
			this.prefs=aprefs;
			this.form=aform;
			this.font=aprefs.font;
			InitializeComponent();
			comboBox.SelectedItem=prefs.teston.ToString();
			numericUpDown.Value=prefs.noquestions;
			checkBox.Checked=prefs.time;
			// The hours of the limit are kept in prefs.seconds, as StartP reads them.
			numericUpDown2.Value=int.Parse(prefs.seconds);
			numericUpDown3.Value=int.Parse(prefs.minutes);
			checkBox2.Checked=prefs.exclude;
		}

		void buttonClick(object sender,EventArgs e)
		{
			if(sender==button)
			{
				prefs.teston=comboBox.SelectedItem;
				prefs.noquestions=(int)numericUpDown.Value;
				prefs.time=checkBox.Checked;
				prefs.seconds=((int)numericUpDown2.Value).ToString();
				prefs.minutes=((int)numericUpDown3.Value).ToString();
				prefs.exclude=checkBox2.Checked;
				prefs.font=font;
			}
			Close();
		}

		void button3Click(object sender,EventArgs e)
		{
			// The dialog opens on the pending font, so a second choice starts from the first one.
			// The font reaches prefs only through OK.
			fontDialog.Font=font;
			if(fontDialog.ShowDialog()==DialogResult.OK)
			{
				font=fontDialog.Font;
			}
		}

		void InitializeComponent()
		{
			this.groupBox = new GroupBox();
			this.comboBox = new ComboBox();
			this.label = new Label();
			this.numericUpDown = new NumericUpDown();
			this.groupBox2 = new GroupBox();
			this.checkBox = new CheckBox();
			this.label2 = new Label();
			this.numericUpDown2 = new NumericUpDown();
			this.label3 = new Label();
			this.numericUpDown3 = new NumericUpDown();
			this.checkBox2 = new CheckBox();
			this.button3 = new Button();
			this.button = new Button();
			this.button2 = new Button();
			this.fontDialog = new FontDialog();
			this.SuspendLayout();
			this.groupBox.SuspendLayout();
			this.groupBox2.SuspendLayout();
			//
			// groupBox
			//
			this.groupBox.Controls.AddRange(new Control[] {
				this.comboBox,
				this.label,
				this.numericUpDown});
			this.groupBox.Location = new Point(8, 8);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new Size(320, 80);
			this.groupBox.TabIndex = 0;
			this.groupBox.TabStop = false;
			this.groupBox.Text = "Test on";
			//
			// comboBox
			//
			this.comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox.Items.AddRange(new object[] {
				"All questions",
				"I'll choose"});
			this.comboBox.Location = new Point(16, 20);
			this.comboBox.Name = "comboBox";
			this.comboBox.Size = new Size(160, 21);
			this.comboBox.TabIndex = 0;
			//
			// label
			//
			this.label.Location = new Point(16, 50);
			this.label.Name = "label";
			this.label.Size = new Size(160, 20);
			this.label.TabIndex = 1;
			this.label.Text = "Number of questions:";
			//
			// numericUpDown
			//
			this.numericUpDown.Location = new Point(184, 48);
			this.numericUpDown.Maximum = 1000;
			this.numericUpDown.Name = "numericUpDown";
			this.numericUpDown.Size = new Size(64, 20);
			this.numericUpDown.TabIndex = 2;
			//
			// groupBox2
			//
			this.groupBox2.Controls.AddRange(new Control[] {
				this.checkBox,
				this.label2,
				this.numericUpDown2,
				this.label3,
				this.numericUpDown3});
			this.groupBox2.Location = new Point(8, 96);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(320, 80);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Time limit";
			//
			// checkBox
			//
			this.checkBox.Location = new Point(16, 20);
			this.checkBox.Name = "checkBox";
			this.checkBox.Size = new Size(160, 20);
			this.checkBox.TabIndex = 0;
			this.checkBox.Text = "Time the test";
			//
			// label2
			//
			this.label2.Location = new Point(16, 50);
			this.label2.Name = "label2";
			this.label2.Size = new Size(48, 20);
			this.label2.TabIndex = 1;
			this.label2.Text = "Hours";
			//
			// numericUpDown2
			//
			this.numericUpDown2.Location = new Point(64, 48);
			this.numericUpDown2.Maximum = 99;
			this.numericUpDown2.Name = "numericUpDown2";
			this.numericUpDown2.Size = new Size(48, 20);
			this.numericUpDown2.TabIndex = 2;
			//
			// label3
			//
			this.label3.Location = new Point(128, 50);
			this.label3.Name = "label3";
			this.label3.Size = new Size(56, 20);
			this.label3.TabIndex = 3;
			this.label3.Text = "Minutes";
			//
			// numericUpDown3
			//
			this.numericUpDown3.Location = new Point(184, 48);
			this.numericUpDown3.Maximum = 59;
			this.numericUpDown3.Name = "numericUpDown3";
			this.numericUpDown3.Size = new Size(48, 20);
			this.numericUpDown3.TabIndex = 4;
			//
			// checkBox2
			//
			this.checkBox2.Location = new Point(24, 188);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new Size(200, 20);
			this.checkBox2.TabIndex = 2;
			this.checkBox2.Text = "Use this font for questions";
			//
			// button3
			//
			this.button3.Location = new Point(232, 186);
			this.button3.Name = "button3";
			this.button3.Size = new Size(88, 23);
			this.button3.TabIndex = 3;
			this.button3.Text = "Font...";
			this.button3.Click += new EventHandler(this.button3Click);
			//
			// button
			//
			this.button.Location = new Point(80, 224);
			this.button.Name = "button";
			this.button.TabIndex = 4;
			this.button.Text = "OK";
			this.button.Click += new EventHandler(this.buttonClick);
			//
			// button2
			//
			this.button2.Location = new Point(176, 224);
			this.button2.Name = "button2";
			this.button2.TabIndex = 5;
			this.button2.Text = "Cancel";
			this.button2.Click += new EventHandler(this.buttonClick);
			//
			// PreferencesForm
			//
			this.ClientSize = new Size(336, 260);
			this.Controls.AddRange(new Control[] {
				this.groupBox,
				this.groupBox2,
				this.checkBox2,
				this.button3,
				this.button,
				this.button2});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Test Options";
			this.groupBox.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
