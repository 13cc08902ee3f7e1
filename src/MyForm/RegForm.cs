/*
 * Shows a registration dialog that checks a typed license key against the parallel "codes" and
 * "keys" string arrays in the assembly's "text" resources. On a match it sets the caller's auth
 * flag and closes. Cancel and OK share one handler, which tells them apart by sender.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

namespace MyForm
{
public class RegForm : Form
{
    String code = "";
    private System.Windows.Forms.Button button2;
    private System.Windows.Forms.TextBox textBox;
    private System.Windows.Forms.GroupBox groupBox;
    private System.Windows.Forms.Button button;
    ResourceManager rm;
    EvaluationForm form;
    public RegForm(EvaluationForm aform, string regkey)
    {
	form = aform;
	code = regkey;

        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
    } //Constructor

     private void buttonClick(object sender, System.EventArgs e)
     {
          if(sender == button2)  //cancel was pressed
          {
              Close();
          }
	
	  if(sender == button)	//ok was pressed to check the code
	  {
	      if(textBox.Text.Trim() == "")
	      {
		  MessageBox.Show("Please enter a license key", "PTS");
		  return;
	      }

	      // Candidates are entries whose first five characters match the first five of code. For
	      // code "ABCDE123", entries starting "ABCDE" at indexes 2 and 7 are kept. Both strings
	      // need at least five characters, or Substring throws.
	      string [] codes = (string[])rm.GetObject("codes");
	      ArrayList recordsList = new ArrayList();

	      for (int idx = 0; idx < codes.Length; idx++)
	      {
		  if(codes[idx].Substring(0,5) == code.Substring(0,5))
		      recordsList.Add(idx);
	      }	

	      string [] keys = (string[])rm.GetObject("keys");

	      for (int idx = 0; idx < recordsList.Count; idx++)
	      {
		  // keys runs parallel to codes, so keys[2] and keys[7] are compared with the trimmed
		  // input.
		  if(keys[int.Parse(recordsList[idx].ToString())] ==
		     textBox.Text.Trim())    //authorized
		  {
		      form.auth = true;
		      MessageBox.Show("Thank you for registering your copy of Personal Testing System!", "PTS");
		      Close();
		      return;
		  }
	      }
	      MessageBox.Show("That is an incorrect key", "PTS");
	  }
     
     } //buttonClick

      #region Windows Form Designer generated code
          /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent() 
		{
            Assembly thisExe;

            thisExe = System.Reflection.Assembly.GetExecutingAssembly();
	    rm = new ResourceManager("text", thisExe);

	    this.button = new System.Windows.Forms.Button();
	    this.groupBox = new System.Windows.Forms.GroupBox();
	    this.textBox = new System.Windows.Forms.TextBox();
	    this.button2 = new System.Windows.Forms.Button();
	    this.groupBox.SuspendLayout();
	    this.SuspendLayout();
	    // 
	    // button
	    // 
	    this.button.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
	    this.button.Location = new System.Drawing.Point(88, 144);
	    this.button.Name = "button";
	    this.button.Size = new System.Drawing.Size(104, 32);
	    this.button.TabIndex = 1;
	    this.button.Text = "OK";
	    this.button.Click += new System.EventHandler(this.buttonClick);
	    // 
	    // groupBox
	    // 
	    this.groupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
							    this.textBox});
	    this.groupBox.Location = new System.Drawing.Point(16, 16);
	    this.groupBox.Name = "groupBox";
	    this.groupBox.Size = new System.Drawing.Size(376, 104);
	    this.groupBox.TabIndex = 0;
	    this.groupBox.TabStop = false;
	    this.groupBox.Text = "Please enter license key";
	    // 
	    // textBox
	    // 
	    this.textBox.Location = new System.Drawing.Point(32, 48);
	    this.textBox.Name = "textBox";
	    this.textBox.Size = new System.Drawing.Size(312, 21);
	    this.textBox.TabIndex = 0;
	    this.textBox.Text = "";
	    // 
	    // button2
	    // 
	    this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
	    this.button2.Location = new System.Drawing.Point(216, 144);
	    this.button2.Name = "button2";
	    this.button2.Size = new System.Drawing.Size(96, 32);
	    this.button2.TabIndex = 2;
	    this.button2.Text = "Cancel";
	    this.button2.Click += new System.EventHandler(this.buttonClick);
	    // 
	    // RegForm
	    // 
	    this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
	    this.ClientSize = new System.Drawing.Size(408, 190);
	    this.Controls.AddRange(new System.Windows.Forms.Control[] {
							   this.button2,
							   this.button,
							   this.groupBox});
	    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
	    this.MaximizeBox = false;
	    this.MinimizeBox = false;
	    this.Name = "CreatedForm";
	    this.Text = "PTS - Registration";
	    this.groupBox.ResumeLayout(false);
	    this.ResumeLayout(false);

	}

      #endregion
 }//class RegForm
}
