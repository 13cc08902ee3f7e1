/*
 * Shows a borderless, centered splash window holding a stretched logo, two captions and a link
 * label that opens a web page when clicked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.Drawing;
using System.Resources;

namespace ZalbeTra.Player
{
  class StartForm:Form
  {
    LinkLabel label3;
    public Label label2;
    public Label label;
    PictureBox pictureBox;
    Panel panel;

    public StartForm()
    {
      InitializeComponent();
    }

    void InitializeComponent()
    {
      ResourceManager _resourceManager = new ResourceManager("images", Assembly.GetExecutingAssembly());

      panel=new Panel();
      pictureBox=new PictureBox();
      label=new Label();
      label2=new Label();
      label3=new LinkLabel();

      this.SuspendLayout();

      panel.SuspendLayout();

      panel.BorderStyle=BorderStyle.FixedSingle;
      panel.Controls.AddRange(new System.Windows.Forms.Control[] {
        label3,
        label2,
        label,
        pictureBox});
      panel.Dock=DockStyle.Fill;
      panel.Location=new System.Drawing.Point(0,0);
      panel.Name="panel";
      panel.Size=new System.Drawing.Size(304,205);
      panel.TabIndex=0;

      
      //
      // pictureBox
      //
      pictureBox.Image=(Image)_resourceManager.GetObject("image001");
      pictureBox.Location=new System.Drawing.Point(80,6);
      pictureBox.Name="pictureBox";
      pictureBox.Size=new System.Drawing.Size(150,58);
      pictureBox.SizeMode=PictureBoxSizeMode.StretchImage;
      pictureBox.TabIndex=0;
      pictureBox.TabStop=false;
      // 
      // label
      // 
      label.Font=new System.Drawing.Font("Book Antiqua",12F,FontStyle.Bold,GraphicsUnit.Point,((Byte)(0)));
      label.Location=new System.Drawing.Point(-8,75);
      label.Name="label";
      label.Size=new System.Drawing.Size(312,45);
      label.TabIndex=1;
      label.Text="The easiest way to test yourself";
      label.TextAlign=System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // label2
      // 
      label2.Font=new System.Drawing.Font("Book Antiqua",10.25F,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
      label2.Location=new System.Drawing.Point(0,125);
      label2.Name="label2";
      label2.Size=new System.Drawing.Size(304,52);
      label2.TabIndex=2;
      label2.Text="Perfect for novices as well as technical gurus!\n\nCopyright (C) 2002-2004 by Example Labs.";
      label2.TextAlign=System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // label3
      // 
      label3.Font=new System.Drawing.Font("Book Antiqua",9.25F,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((Byte)(0)));
      label3.Location=new System.Drawing.Point(0,180);
      label3.Name="label3";
      label3.Size=new System.Drawing.Size(304,48);
      label3.TabIndex=3;
      label3.Text="http://www.quizhost.example";
      label3.Links.Add(0, label3.Text.Length);
      label3.TextAlign=System.Drawing.ContentAlignment.TopCenter;
      label3.LinkClicked+=new LinkLabelLinkClickedEventHandler(linkClicked);

      this.ClientSize=new Size(304,205);
      this.Controls.AddRange(new System.Windows.Forms.Control[] { 
        panel
      });
      this.FormBorderStyle=FormBorderStyle.None;
      this.StartPosition=FormStartPosition.CenterScreen;
      this.ShowInTaskbar=false;

      this.MaximizeBox=false;
      this.MinimizeBox=false;


      panel.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    void linkClicked(object sender,LinkLabelLinkClickedEventArgs e)
    {
      Process.Start("http://www.quizhost.example");
    }

    public void Run()
    {
      // Starts a message loop on this form and returns only after the form closes.
      Application.Run(this);
    }
  }
}
