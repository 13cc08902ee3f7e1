/*
 * Shows a trial-period dialog built from a string array: entry 0 is shown as the software code,
 * entry 1 is parsed as the expiry date and entry 3 holds a marker string. Run shows the form
 * modally and returns hasg; Cancel, an expired date or a false constructor flag clear it, and an
 * accepted key through RegForm sets it. On closing, entries 0, 1 and 3 plus the current time are
 * each passed through DecryptText.Encrypt_Click and written one per line to a file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;
using ZalbeTra.Player;
using ZalbeTra.Utilities;

namespace MyForm
{
	public class EvaluationForm : Form
	{
		private Button button3;
		private Button button2;
		private Panel panel;
		private Button button;
		private Button button4;
		private Label label2;
		private Label label;
		private Label label3;
		private GroupBox groupBox;
		private string[] atext;
		private bool hasg=true;
		public bool auth=false;

		public EvaluationForm(bool hasit,string[] texts)
		{
			atext=texts;
			hasg=hasit;
			LoadInfo();
			InitializeComponent();
		}

		private void LoadInfo()
		{
			if(atext[3]=="twert")
			{
				hasg=true;
				Close();
			}


		}
	
		private void formLoad(object sender,EventArgs err)
		{
			try
			{

			
			this.Hide();
			// Subtracting OLE Automation dates gives fractional days, truncated toward zero; 2.7
			// days ahead gives 2, shown as 3 by the +1 below.
			int days=(int)(DateTime.Parse(atext[1].Trim()).ToOADate()-DateTime.Now.ToOADate());
			if(days<0)
			{
				MessageBox.Show("Your trial period has expired. Please purchase a license online at www.testing-product.example","PTS");
				button.Enabled=false;
				hasg=false;
				// Setting days to -1 makes the label show 0.
				days=-1;
			}
			if(!hasg)
			{
				button.Enabled=false;
				days=-1;
			}
			if(atext[3].Trim()=="twert")
			{
				Close();
			}
			label3.Text=atext[0].Trim();
			label2.Text="Days left: "+(days+1).ToString();
			this.Show();
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString(),"");
			}
		
		}


		private void buttonClick(object sender,System.EventArgs e)
		{
			if(sender==(object)button4)
			{
				hasg=false;
				Close();
			}
			if(sender==(object)button2)
			{
				RegForm form=new RegForm(this,atext[0].Trim());
				form.ShowDialog();
				// RegForm is handed this form, so it can set the public auth field before
				// ShowDialog returns.
				if(auth)
				{
					atext[3]="twert";
					registered=true;
					hasg=true;
					button.Enabled=true;
					this.Close();
				}
				return;
			}
			if(sender==(object)button)
			{
				Close();
				return;
			}
			if(sender==(object)button3)
			{
				System.Diagnostics.Process.Start("iexplore.exe","http://www.regsoft.net/purchase.php3?productid=PRODUCT_ID");
			}					
		}

		public bool Run()
		{
			this.ShowDialog();
			return hasg;

		}

		private void thisClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Entry 2 is replaced by the current time; splitting on commas writes one line per
			// comma-separated piece.
			string text=atext[0]+","+atext[1]+","+DateTime.Now.ToString()+","+atext[3];
			string[] list=null;
			StreamWriter write=null;
			list=text.Split(',');
			try
			{
				write=new StreamWriter("forms.dll");
				for(int i=0;i<list.Length;i++)
				{
					write.WriteLine(DecryptText.Encrypt_Click(list[i]));
				}
			}
			catch(Exception err)
			{
				MessageBox.Show(err.ToString(),"PTS");
			}
			finally
			{
				if(write!=null)
					write.Close();
			}	
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.groupBox = new GroupBox();
			this.label = new Label();
			this.label2 = new Label();
			this.label3 = new Label();
			this.button4 = new Button();
			this.button = new Button();
			this.panel = new Panel();
			this.button2 = new Button();
			this.button3 = new Button();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			//
			//groupBox
			//
			this.groupBox.FlatStyle = FlatStyle.Flat;
			this.groupBox.Font=new Font("Times New Roman",12,FontStyle.Bold,GraphicsUnit.Point,0);
			this.groupBox.Location=new Point(8, 152);
			this.groupBox.Name="groupBox";
			this.groupBox.Size=new Size(424, 48);
			this.groupBox.TabIndex=2;
			this.groupBox.TabStop=false;
			this.groupBox.Text="Software code";
			this.groupBox.Controls.Add(label3);
			//
			//label
			//
			this.label.Font=new Font("Times New Roman",12,FontStyle.Regular,GraphicsUnit.Point,0);
			this.label.Location=new Point(16, 16);
			this.label.Name="label";
			this.label.Size=new Size(424, 100);
			this.label.TabIndex=0;
			this.label.Text="You are running a time limited version of Personal Testing System (PTS.) To activate the full version a license has to be purchased. A license costs $17 and comes with a license key that can be entered by clicking on the \"Enter License Key\" button.";
			//
			//label2
			//
			this.label2.FlatStyle = FlatStyle.Flat;
			this.label2.Font=new Font("Times New Roman",12,FontStyle.Bold,GraphicsUnit.Point,0);
			this.label2.Location=new Point(16, 117);
			this.label2.Name="label2";
			this.label2.Size=new Size(144, 40);
			this.label2.TabIndex=1;
			this.label2.Text="label2";
			//
			//label3
			//
			this.label3.FlatStyle = FlatStyle.Flat;
			this.label3.Font=new Font("Times New Roman",16,FontStyle.Bold,GraphicsUnit.Point,0);
			this.label3.Location=new Point(40, 20);
			this.label3.Name="label3";
			this.label3.Size=new Size(340, 20);
			this.label3.TabIndex=1;
			this.label3.TextAlign=System.Drawing.ContentAlignment.TopCenter;
			this.label3.Text="label3";
			//
			//button4
			//
			this.button4.FlatStyle = FlatStyle.Flat;
			this.button4.Location=new Point(352, 216);
			this.button4.Name="button4";
			this.button4.Size=new Size(80, 32);
			this.button4.TabIndex=6;
			this.button4.Text="Cancel";
			this.button4.Click+=new EventHandler(this.buttonClick);
			//
			//button
			//
			this.button.FlatStyle = FlatStyle.Flat;
			this.button.Location=new Point(16, 216);
			this.button.Name="button";
			this.button.Size=new Size(56, 32);
			this.button.TabIndex=3;
			this.button.Text="OK";
			this.button.Click+=new EventHandler(this.buttonClick);
			//
			//panel
			//
			this.panel.Controls.Add(button4);
			this.panel.Controls.Add(button3);
			this.panel.Controls.Add(button2);
			this.panel.Controls.Add(button);
			this.panel.Controls.Add(groupBox);
			this.panel.Controls.Add(label2);
			this.panel.Controls.Add(label);
			this.panel.Location=new Point(8, 8);
			this.panel.Name="panel";
			this.panel.Size=new Size(448, 264);
			this.panel.TabIndex=0;
			//
			//button2
			//
			this.button2.FlatStyle = FlatStyle.Flat;
			this.button2.Location=new Point(80, 216);
			this.button2.Name="button2";
			this.button2.Size=new Size(168, 32);
			this.button2.TabIndex=4;
			this.button2.Text="Enter License Key";
			this.button2.Click+=new EventHandler(this.buttonClick);
			//
			//button3
			//
			this.button3.FlatStyle = FlatStyle.Flat;
			this.button3.Location=new Point(256, 216);
			this.button3.Name="button3";
			this.button3.Size=new Size(88, 32);
			this.button3.TabIndex=5;
			this.button3.Text="Order";
			this.button3.Click+=new EventHandler(this.buttonClick);
			//
			//this
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(7,19);
			this.ClientSize = new System.Drawing.Size(464, 278);
			this.Controls.Add(this.panel);
			this.Font = new System.Drawing.Font("Times New Roman",12,FontStyle.Regular,GraphicsUnit.Point,0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.thisClosing);
			this.Load += new EventHandler(this.formLoad);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreatedForm";
			this.Text = "PTS Evaluation";
			this.panel.ResumeLayout(false);
			this.ResumeLayout(false);
			
}
		#endregion		

		public static bool registered=false;
	}
}
