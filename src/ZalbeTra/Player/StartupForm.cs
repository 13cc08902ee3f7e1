/*
 * Shows a welcome dialog that sends the user on to a main-form action or lists words with their
 * definitions. The constructor builds the controls, fills the list from the words table and then
 * sorts it by the first column, so the list view must exist before LoadWords runs. OK calls the
 * main form's load or preferences menu handler, depending on which radio button is checked, and
 * then closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using FentaDex.Utilities;
using ZalbeTra.Utilities;
using ZalbeTra.Player;

namespace ZalbeTra.Player {
/// <summary>
/// Summary description for StartupForm.
/// </summary>
public class StartupForm : System.Windows.Forms.Form
{
    MainForm form = null;

    System.Windows.Forms.Button button3;
    System.Windows.Forms.Button button2;
    System.Windows.Forms.RadioButton radioButton2;
    System.Windows.Forms.GroupBox groupBox2;
    System.Windows.Forms.Button button;
    System.Windows.Forms.RichTextBox richTextBox;
    System.Windows.Forms.CheckBox checkBox;
    System.Windows.Forms.ListView listView;
    FentaDex.Utilities.ListViewSortManager sortMgr;
    System.Windows.Forms.ColumnHeader columnHeader;
    Hashtable words = null;
    System.Windows.Forms.RadioButton radioButton;
    System.Windows.Forms.GroupBox groupBox;


    public StartupForm(MainForm aform)
    {
	words = new Hashtable();
	
	form = aform;

        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();

	// The table was created empty just above, so the list starts empty and the "No mastered words"
	// note is shown.
	LoadWords();

	// Sorting after loading orders the items by their text, ascending.
	sortMgr = new FentaDex.Utilities.ListViewSortManager(listView,
					 new Type[] {typeof(FentaDex.Utilities.ListViewTextSort)});
	

	sortMgr.Sort(0, SortOrder.Ascending);
    } //Constructor

    private void LoadWords()
    {
	if(words == null)
	    return;

	foreach (DictionaryEntry de in words)
	{
	    listView.Items.Add(new ListViewItem(de.Key.ToString()));
	}

	if(listView.Items.Count == 0)
	    richTextBox.Text = "No mastered words";
    }

    private void button3Click(object sender, System.EventArgs e)
    {
	// Opens the help file from the program's folder through the shell, which picks the viewer by
	// file association.
	System.Diagnostics.Process.Start(System.Windows.Forms.Application.StartupPath + "\\PTS.hlp");   
    }

    private void button2Click(object sender, System.EventArgs e)
    {
	Close();
    }

   

    private void buttonClick(object sender, System.EventArgs e)
    {
	if(radioButton.Checked)
	{
	    form.filemenuClick(form.loadmenu, null);
	    Close();
	    return;
	}
	
	if(radioButton2.Checked)
	{
	    form.toolsmenuClick(form.prefsmenu, null);
	    Close();
	    return;
	}

	Close();
    } //buttonClick


    private void listBoxSelectedIndexChanged(object sender, System.EventArgs e)
    {
	if(listView.SelectedItems.Count == 0)
	{
	    richTextBox.Clear();
	    return;
	}

	richTextBox.Clear();
	// Each item's text is a key of words added by LoadWords, so the lookup returns that word's
	// definition.
	richTextBox.Text = words[listView.SelectedItems[0].Text].ToString();
	
    } //listBoxSelectedIndexChanged

    #region Windows Form Designer generated code
    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// Do not change the method contents inside the source code editor. The Forms designer might
    /// not be able to load this method if it was changed manually.
    /// </summary>
    private void InitializeComponent() {
	this.groupBox = new System.Windows.Forms.GroupBox();
	this.radioButton = new System.Windows.Forms.RadioButton();
	this.listView = new System.Windows.Forms.ListView();
	this.columnHeader = new System.Windows.Forms.ColumnHeader();
	this.checkBox = new System.Windows.Forms.CheckBox();
	this.richTextBox = new System.Windows.Forms.RichTextBox();
	this.button = new System.Windows.Forms.Button();
	this.groupBox2 = new System.Windows.Forms.GroupBox();
	this.radioButton2 = new System.Windows.Forms.RadioButton();
	this.button2 = new System.Windows.Forms.Button();
	this.button3 = new System.Windows.Forms.Button();
	this.groupBox.SuspendLayout();
	this.groupBox2.SuspendLayout();
	this.SuspendLayout();
	// 
	// groupBox
	// 
	this.groupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
									this.radioButton2,
									this.radioButton});
	this.groupBox.Location = new System.Drawing.Point(8, 8);
	this.groupBox.Name = "groupBox";
	this.groupBox.Size = new System.Drawing.Size(376, 72);
	this.groupBox.TabIndex = 0;
	this.groupBox.TabStop = false;
	this.groupBox.Text = "What do you want to do?";
	// 
	// radioButton
	// 
	this.radioButton.Location = new System.Drawing.Point(24, 16);
	this.radioButton.Name = "radioButton";
	this.radioButton.Size = new System.Drawing.Size(224, 32);
	this.radioButton.TabIndex = 0;
	this.radioButton.Text = "Take a quizz";
	// 
	// listView
	// 
	this.listView.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
	this.listView.Location = new System.Drawing.Point(0, 16);
	this.listView.Name = "listView";
	this.listView.Size = new System.Drawing.Size(152, 215);
	this.listView.TabIndex = 1;
	this.listView.Columns.Add(this.columnHeader);
	// 
	// columnHeader
	// 
	this.columnHeader.Text = "Words";
	this.columnHeader.Width = 145;
	this.listView.FullRowSelect = true;
	this.listView.View = System.Windows.Forms.View.Details;
	this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
	this.listView.SelectedIndexChanged += new System.EventHandler(this.listBoxSelectedIndexChanged);
	// 
	// checkBox
	// 
	this.checkBox.Location = new System.Drawing.Point(8, 304);
	this.checkBox.Name = "checkBox";
	this.checkBox.Size = new System.Drawing.Size(168, 16);
	this.checkBox.TabIndex = 5;
	this.checkBox.Text = "Don\'t show this dialog again";
	// 
	// richTextBox
	// 
	this.richTextBox.Dock = System.Windows.Forms.DockStyle.Right;
	this.richTextBox.Location = new System.Drawing.Point(149, 17);
	this.richTextBox.Multiline = true;
	this.richTextBox.Name = "richTextBox";
	this.richTextBox.ReadOnly = true;
	this.richTextBox.Size = new System.Drawing.Size(224, 211);
	this.richTextBox.TabIndex = 0;
	this.richTextBox.Text = "";
	// 
	// button
	// 
	this.button.Location = new System.Drawing.Point(72, 328);
	this.button.Name = "button";
	this.button.TabIndex = 2;
	this.button.Text = "OK";
	this.button.Click += new System.EventHandler(this.buttonClick);
	// 
	// groupBox2
	// 
	this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
									 this.listView,
									 this.richTextBox});
	this.groupBox2.Location = new System.Drawing.Point(8, 80);
	this.groupBox2.Name = "groupBox2";
	this.groupBox2.Size = new System.Drawing.Size(376, 231);
	this.groupBox2.TabIndex = 1;
	this.groupBox2.TabStop = false;
	this.groupBox2.Text = "Mastered Words - click on a word to see its definition";
	// 
	// radioButton2
	// 
	this.radioButton2.Location = new System.Drawing.Point(24, 40);
	this.radioButton2.Name = "radioButton2";
	this.radioButton2.Size = new System.Drawing.Size(248, 24);
	this.radioButton2.TabIndex = 1;
	this.radioButton2.Text = "Edit quizz options";
	// 
	// button2
	// 
	this.button2.Location = new System.Drawing.Point(160, 328);
	this.button2.Name = "button2";
	this.button2.TabIndex = 3;
	this.button2.Text = "Close";
	this.button2.Click += new System.EventHandler(this.button2Click);
	// 
	// button3
	// 
	this.button3.Location = new System.Drawing.Point(248, 328);
	this.button3.Name = "button3";
	this.button3.TabIndex = 4;
	this.button3.Text = "Help";
	this.button3.Click += new System.EventHandler(this.button3Click);
	// 
	// StartupForm
	// 
	this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
	this.ClientSize = new System.Drawing.Size(392, 358);
	this.Controls.AddRange(new System.Windows.Forms.Control[] {
								  this.button3,
								  this.button2,
								  this.button,
								  this.groupBox2,
								  this.groupBox});
	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
	this.MaximizeBox = false;
	this.MinimizeBox = false;
	this.Name = "CreatedForm";
	this.ShowInTaskbar = false;
	this.Text = "Welcome";
	this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
	this.groupBox.ResumeLayout(false);
	this.groupBox2.ResumeLayout(false);
	this.ResumeLayout(false);

    }
    #endregion


} //Class StartupForm
} //namespace
