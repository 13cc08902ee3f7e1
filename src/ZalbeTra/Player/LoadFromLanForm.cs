/*
 * A dialog that downloads the file at the entered URL to a local temporary file, reads it into an
 * assessment stored on the owning MainForm, then deletes the file and closes. On a failed download
 * or read, loadedast on that MainForm is set to null. The checkbox toggles whether the
 * authentication group can be edited.
 */
using System;
using System.IO;
using System.Drawing;
using System.Net;
using System.Windows.Forms;


namespace ZalbeTra.Player
{
	public class LoadFromLanForm:Form
	{
		private Label label;
		private TextBox textBox;
		private CheckBox checkBox;
		private TextBox textBox3;
		private TextBox textBox2;
		private Label label4;
		private Label label3;
		private Label label2;
		private ComboBox comboBox2;
		private GroupBox groupBox;
		private Button button2;
		private Button button;
		private GroupBox groupBox2;
		private MainForm form;
	
		public LoadFromLanForm(MainForm aform)
		{
			this.form=aform;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// The box starts checked and the group starts disabled, so the two states match from the
		/// outset.
		/// </summary>
		void checkBoxCheckedChanged(object sender,EventArgs e)
		{
			if(checkBox.Checked)
			{
				groupBox2.Enabled=false;
			}
			else
			{
				groupBox2.Enabled=true;
			}
		}

		void buttonClick(object sender,EventArgs e)
		{
			string temporaryFile="downloaded.gif";
			try
			{
				// The file goes to the working directory under a fixed name, replacing any earlier
				// copy.
				new WebClient().DownloadFile(textBox.Text,temporaryFile);
			}
			catch(Exception e1)
			{
				MessageBox.Show(e1.ToString(),"ZalbeTra Player");
				form.loadedast=null;
				return;
			}

			try
			{
				form.loadedast=(MyForm.Assessment)FentaDex.Utilities.Savior.ReadFromFile(temporaryFile);
				
			}
			catch(Exception e1)
			{
				MessageBox.Show(e1.Message,"ZalbeTra Player");
				form.loadedast=null;
			}

			try
			{
				// This runs after both a successful and a failed read.
				File.Delete(temporaryFile);
			}
			catch(Exception e1)
			{
				MessageBox.Show(e1.Message,"ZalbeTra Player");
			}

			this.Close();
		}

		void button2Click(object sender,EventArgs e)
		{
			this.Close();
			
		}

		void InitializeComponent()
		{
			this.groupBox = new GroupBox();
			this.label = new Label();
			this.textBox = new TextBox();
			this.checkBox = new CheckBox();
			this.textBox3 = new TextBox();
			this.textBox2 = new TextBox();
			this.label4 = new Label();
			this.label3 = new Label();
			this.label2 = new Label();
			this.comboBox2 = new ComboBox();
			this.button = new Button();
			this.button2 = new Button();
			this.groupBox2 = new GroupBox();
			this.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox.SuspendLayout();
			//
			// groupBox
			//
			this.groupBox.Controls.AddRange(new Control[] {
																							this.button2,this.button,
																							this.groupBox2,
																							this.checkBox,
																							this.textBox,
																							this.label});
			this.groupBox.Dock = DockStyle.Fill;
			this.groupBox.Location = new Point(0, 0);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new Size(360, 293);
			this.groupBox.TabIndex = 0;
			this.groupBox.TabStop = false;
			//
			// comboBox2
			//
			this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox2.Items.AddRange
				(
				new object[]
				{
					"Basic"
					,"Digest"
					,"Kerberos"
					,"Negotiate"}
				);
			this.comboBox2.Location = new Point(136, 88);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new Size(121, 21);
			this.comboBox2.TabIndex = 5;
			//
			// textBox3
			//
			this.textBox3.BorderStyle = BorderStyle.Fixed3D;
			this.textBox3.Location = new Point(80, 56);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new Size(248, 20);
			this.textBox3.TabIndex = 4;
			this.textBox3.Text = "";

			//
			// checkBox
			//
			this.checkBox.Location = new Point(8, 72);
			this.checkBox.Name = "checkBox";
			this.checkBox.Size = new Size(336, 40);
			this.checkBox.TabIndex = 3;
			this.checkBox.Text = "I have read access to the specified file";
			this.checkBox.Checked=true;
			this.checkBox.CheckedChanged+=new EventHandler(this.checkBoxCheckedChanged);
			//
			// textBox
			//
			this.textBox.BorderStyle = BorderStyle.Fixed3D;
			this.textBox.Location = new Point(48, 32);
			this.textBox.Name = "textBox";
			this.textBox.Size = new Size(300, 20);
			this.textBox.TabIndex = 2;
			this.textBox.Text = "";
			//
			// label
			//
			this.label.Location = new Point(10, 34);
			this.label.Name = "label";
			this.label.Size = new Size(48, 23);
			this.label.TabIndex = 0;
			this.label.Text = "Url:";
			//
			// label4
			//
			this.label4.Location = new Point(8, 88);
			this.label4.Name = "label4";
			this.label4.Size = new Size(120, 24);
			this.label4.TabIndex = 2;
			this.label4.Text = "Authentication Scheme:";
			//
			// button
			//
			this.button.Location = new Point(104, 264);
			this.button.Name = "button";
			this.button.TabIndex = 5;
			this.button.Text = "Load";
			this.button.Click+=new EventHandler(this.buttonClick);
			//
			// button2
			//
			this.button2.Location = new Point(184, 264);
			this.button2.Name = "button2";
			this.button2.TabIndex = 6;
			this.button2.Text = "Cancel";
			this.button2.Click+=new EventHandler(this.button2Click);
			//
			// groupBox2
			//
			this.groupBox2.Controls.AddRange(new Control[] {
																											 this.comboBox2,
																											 this.textBox3,
																											 this.textBox2,
																											 this.label4,
																											 this.label3,
																											 this.label2});
			this.groupBox2.Location = new Point(8, 112);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(344, 136);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Authentication";
			this.groupBox2.Enabled=false;
			//
			// textBox2
			//
			this.textBox2.BorderStyle = BorderStyle.Fixed3D;
			this.textBox2.Location = new Point(80, 24);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new Size(248, 20);
			this.textBox2.TabIndex = 3;
			this.textBox2.Text = "";
			//
			// label2
			//
			this.label2.Location = new Point(8, 24);
			this.label2.Name = "label2";
			this.label2.TabIndex = 0;
			this.label2.Text = "Username:";
			//
			// label3
			//
			this.label3.Location = new Point(8, 56);
			this.label3.Name = "label3";
			this.label3.TabIndex = 1;
			this.label3.Text = "Password:";
			//
			// LoadFromLanForm
			//
			this.ClientSize = new Size(360, 293);
			this.Controls.AddRange(new Control[] {
				this.groupBox
			});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "Load Assessment";
			this.ShowInTaskbar = false;
			this.groupBox.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

	}
}
