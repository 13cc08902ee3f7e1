/*
 * Score-report window whose buttons route back to the owning MainForm and Presenter. The two
 * retake buttons ask the presenter to review all or only incorrect answers, then close; New test
 * submits and reopens the load menu. The public dispose flag is cleared only on the two retake
 * paths. Export copies the report's RTF into a new SimplePad.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;
using ZalbeTra.Player;
using ZalbeTra.Utilities;

namespace ZalbeTra.Player
{
	public class RetakeForm : Form
	{
		private Button closebtn;
		private Button testbtn;
		private Panel panel;
		private Panel panel2;
		private Button rtfbtn;
		public RichTextBox richTextBox;
		private Button newtestbtn;
		private Button incorrectbtn;
		private MainForm form=null;
		private Presenter presenter=null;
		public bool dispose=true;

		public RetakeForm(MainForm mf,Presenter pr)
		{
			form=mf;
			presenter=pr;
			InitializeComponent();
		}

		private void thisResized(object sender, System.EventArgs e)
		{
			if(this.ClientSize.Width<450)
				return;
			
			// Centers the 447-pixel button block; at width 604, off = (604-447)>>1 = 78, and the
			// right column sits 15 pixels past the 216-pixel left buttons.
			int off=(this.ClientSize.Width-447)>>1;
			
			incorrectbtn.Location=new Point(off, 56);
			rtfbtn.Location=new Point(off+216+15, 8);
			testbtn.Location=new Point(off, 8);
			closebtn.Location=new Point(off+216+15, 56);
		}

		private void buttonClick(object sender,System.EventArgs e)
		{
			if(sender==closebtn)
			{
				Close();
			}
			if(sender==testbtn)
			{
				dispose=false;
				presenter.Review();
				Close();
			}
			if(sender==incorrectbtn)
			{
				dispose=false;
				presenter.ReviewIncorrect();
				Close();
			}
			if(sender==rtfbtn)
			{
				MyForm.SimplePad pad=new MyForm.SimplePad();
				pad.textArea.SelectedRtf=richTextBox.Rtf;
				pad.Show();
			}
			if(sender==newtestbtn)
			{
				form.SubmitClicked();
				form.filemenuClick(form.loadmenu,null);
				this.Close();
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.incorrectbtn = new Button();
			this.newtestbtn = new Button();
			this.richTextBox = new RichTextBox();
			this.rtfbtn = new Button();
			this.panel2 = new Panel();
			this.panel = new Panel();
			this.testbtn = new Button();
			this.closebtn = new Button();
			this.panel2.SuspendLayout();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			//
			//incorrectbtn
			//
			incorrectbtn.Location=new Point(74, 56);
			incorrectbtn.Name="incorrectbtn";
			incorrectbtn.Size=new Size(216, 40);
			incorrectbtn.TabIndex=1;
			incorrectbtn.Text="Retake incorrect";
			incorrectbtn.Click+=new EventHandler(this.buttonClick);
			//
			//newtestbtn
			//
			newtestbtn.Location=new Point(242, 8);
			newtestbtn.Name="newtestbtn";
			newtestbtn.Size=new Size(160, 40);
			newtestbtn.TabIndex=3;
			newtestbtn.Text="New test";
			newtestbtn.Click+=new EventHandler(this.buttonClick);
			//
			//richTextBox
			//
			richTextBox.Dock=DockStyle.Fill;
			richTextBox.Location=new Point(0, 0);
			richTextBox.Name="richTextBox";
			richTextBox.Size=new Size(504, 368);
			richTextBox.TabIndex=0;
			richTextBox.Text="";
			//
			//rtfbtn
			//
			rtfbtn.Location=new Point(306, 8);
			rtfbtn.Name="rtfbtn";
			rtfbtn.Size=new Size(216, 40);
			rtfbtn.TabIndex=2;
			rtfbtn.Text="Export to Rtf";
			rtfbtn.Click+=new EventHandler(this.buttonClick);
			//
			//panel2
			//
			panel2.Controls.Add(closebtn);
			panel2.Controls.Add(rtfbtn);
			panel2.Controls.Add(incorrectbtn);
			panel2.Controls.Add(testbtn);
			panel2.Dock=DockStyle.Bottom;
			panel2.Location=new Point(0, 368);
			panel2.Name="panel2";
			panel2.Size=new Size(504, 104);
			panel2.TabIndex=1;
			//
			//panel
			//
			panel.Controls.Add(richTextBox);
			panel.Dock=DockStyle.Fill;
			panel.Location=new Point(0, 0);
			panel.Name="panel";
			panel.Size=new Size(504, 368);
			panel.TabIndex=0;
			//
			//testbtn
			//
			testbtn.Location=new Point(74, 8);
			testbtn.Name="testbtn";
			testbtn.Size=new Size(216, 40);
			testbtn.TabIndex=0;
			testbtn.Text="Retake test";
			testbtn.Click+=new EventHandler(this.buttonClick);
			//
			//closebtn
			//
			closebtn.Location=new Point(306, 56);
			closebtn.Name="closebtn";
			closebtn.Size=new Size(216, 40);
			closebtn.TabIndex=4;
			closebtn.Text="Close";
			closebtn.Click+=new EventHandler(this.buttonClick);
			//
			//this
			//
			AutoScaleBaseSize=new Size(5, 14);
			ClientSize=new Size(604, 472);
			Controls.Add(panel);
			Controls.Add(panel2);
			Text="Detailed Score Report";
			FormBorderStyle=FormBorderStyle.FixedSingle;
			Resize+=new EventHandler(this.thisResized);
			Name="CreatedForm";
			panel2.ResumeLayout(false);
			panel.ResumeLayout(false);
			ResumeLayout(false);

		}
		#endregion		
	}
}
