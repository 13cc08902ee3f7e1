/*
 * Shows one quiz question in a Windows Forms panel, records the learner's response in a
 * QuestionReport, scores it and shows feedback. Each constructor stores the question, its indexes
 * and the numbering format, and creates the scrollable area `sc`. It then calls
 * InitializeComponent, which reads the "questiontype" text and builds the prompt box and the
 * response controls into `rbs`. ComputeScore and ShowFeedback later read those controls by index
 * against the question's "answers" list. The restart constructor takes an existing report, so
 * InitializeComponent can restore earlier responses into the new controls.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using FentaDex;
using FentaDex.Utilities;
using MyForm;
using System.Xml.Serialization;
using System.Threading;
using System.Media;



namespace ZalbeTra.Player {
public class QuestionPanel : System.Windows.Forms.Panel  {

		public Question quest = null;
		public QuestionReport qreport = null;
		public string type;
		public int index;
		public int sectionindex;
		private System.Windows.Forms.ScrollableControl sc;
		public System.Windows.Forms.RichTextBox rtb;
		/// <summary>
		/// Response controls built by InitializeComponent. They are radio buttons, check boxes,
		/// combo boxes or rich text boxes depending on the type, and later methods cast them to
		/// match that type.
		/// </summary>
		public ArrayList rbs = new ArrayList();
		/// <summary>
		/// Reloaded from quest.Info["answers"] before each use. For DropDown List,
		/// InitializeComponent replaces it with a shuffled copy.
		/// </summary>
		public ArrayList answers = new ArrayList();
		private string numbering;
		private string piclocation = "";
		private ArrayList audios = new ArrayList();
		private string movielocation = "";
		private string path = "";
		private OptionalModulesForm optnalform = null;
		public PictureBox picturelabel = null;
		public PlayerWindow pw = null;
        /// <summary>
        /// Set only by the restart constructor, before InitializeComponent reads it to preselect
        /// earlier responses.
        /// </summary>
        private bool restartmode = false;
		public QuestionPanel(Question q, int i, int j, string apath,string format) {
			this.path = apath;
			quest = q;
			index = i;
			sectionindex = j;
			numbering = format;
			this.qreport = new QuestionReport(q);
			this.type = quest.GetText("questiontype");
			// `sc` must exist and be attached before InitializeComponent runs, because every
			// control that method builds is added to `sc`.
			sc =new System.Windows.Forms.ScrollableControl();
			sc.AutoScroll = true;
			
			
			sc.SetAutoScrollMargin(5, 10);
			sc.Dock = DockStyle.Fill;
			this.Controls.Add(sc);
			InitializeComponent();
			this.Dock = DockStyle.Fill;
			this.BorderStyle = BorderStyle.None;
			this.Cursor = Cursors.Default;
			LoadPicture();
			LoadMedia();
			if(type =="Multiple Choice (audio)") {
				LoadAudio();
			}

		}
		/// <summary>
		/// Same setup as the constructor above, with the section index fixed at 0.
		/// </summary>
		public QuestionPanel(Question q, int i, string apath, string format) {
			this.path = apath;
			quest = q;
			index = i;
			sectionindex = 0;
			numbering = format;
			this.type = quest.GetText("questiontype");
			this.qreport = new QuestionReport(q);
			sc =new System.Windows.Forms.ScrollableControl();
			sc.AutoScroll = true;
			
			
			sc.SetAutoScrollMargin(5, 10);
			sc.Dock = DockStyle.Fill;
			this.Controls.Add(sc);
			InitializeComponent();
			this.Dock = DockStyle.Fill;
			this.BorderStyle = BorderStyle.None;
			this.Cursor = Cursors.Default;
			LoadPicture();
			LoadMedia();
			if(type =="Multiple Choice (audio)") {
				LoadAudio();
			}
		}
		public override string ToString() {
			return (quest.ToString());
		}
		/// <summary>
		/// Disposes the scroll area and prompt box, then drops the references to the question,
		/// report, response controls and picture box.
		/// </summary>
		public void Dispose() {
			quest = null;
			sc.Dispose();
			// Types that InitializeComponent does not build, such as audio, have no rtb.
			if(rtb != null) rtb.Dispose();
			qreport = null;
			answers =null;
			rbs =null;
			picturelabel=null;
		}

		// This constructor should be called if this question is to provide restart capability. One should pass in the same qureport that was used to compute the score.
		public QuestionPanel(Question q, int i, int j, string apath, QuestionReport qrep, string format) {
            restartmode = true;
			this.path = apath;
			quest = q;
			index = i;
			sectionindex = j;
			numbering = format;
			qreport = qrep;
			this.type = quest.GetText("questiontype");
			sc =new System.Windows.Forms.ScrollableControl();
			sc.AutoScroll = true;
			sc.Left = 25;
			sc.SetAutoScrollMargin(10, 30);
			sc.Dock = DockStyle.Fill;
			this.Controls.Add(sc);
			InitializeComponent();
			this.Dock = DockStyle.Fill;
			this.BorderStyle = BorderStyle.None;
			this.Cursor = Cursors.Default;
			// A movie takes precedence here: the picture path is read only when there is no movie,
			// while the other constructors read both.
			if(HasMedia()) {
				LoadMedia();
			}
			if(!HasMedia()) {
				LoadPicture();
			}
			
			if(type =="Multiple Choice (audio)") {
				LoadAudio();
			}
		}
		public void ShowInformation() {
			
		}
		/// <summary>
		/// Copies difficulty, objective and comment into the dialog only when each key exists and
		/// its text is not empty.
		/// </summary>
		public void ShowQuestionInfo() {
			QuestionInformation qi = new QuestionInformation();
			qi.TopMost = true;
			if(quest.Info.ContainsKey("difficulty") && quest.GetText("difficulty")!="") {				
				qi.label.Text = quest.GetText("difficulty");
			}
			if(quest.Info.ContainsKey("objective") && quest.GetText("objective")!="") {				
				qi.textBox.Text= quest.GetText("objective");
			}
			if(quest.Info.ContainsKey("comment") && quest.GetText("comment")!="") {				
				qi.textBox2.Text= quest.GetText("comment");
			}
			
			qi.Show();
		}
		/// <summary>
		/// Branches by question type. The choice types need a checked radio button. The text,
		/// numeric and drop-down types judge right or wrong from the score ComputeScore last
		/// stored, so that method should run first.
		/// </summary>
		public void ShowFeedback() {
			if(type.StartsWith("True/False") || type=="Multiple Choice (text)" || type.StartsWith("Composite")) {
				string feedback = "";
				answers=null;
				answers = (ArrayList)quest.Info["answers"];
				bool responded = false;
				for(int j =0;j<rbs.Count;j++) {	
					RadioButton rb = (RadioButton)rbs[j];
					if(rb.Checked) {
						Answer ans = (Answer)answers[j];
						feedback = feedback + ans.feedback+"\n";
						responded = true;
						break;
					}
				}
				if(!responded) {
					System.Windows.Forms.MessageBox.Show("Please Provide a response","PTS");
					return;
				}
				if(quest.Info.ContainsKey("feedback")) {
					feedback = feedback+"Explanation: "+quest.GetText("feedback");
				}

				// With no answer feedback and no explanation, the text is just "\n" (length 1), so
				// the fallback message is shown.
				if(feedback.Length >5) {
					MessageBox.Show(feedback,"PTS Feedback",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				else {
					MessageBox.Show("Please provide an answer","PTS Feedback",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}

				return;
			}
			else {
				if(type =="Fill in Blanks (text)" || type =="Short Answer" || type.StartsWith("Numeric")) {
						string feedback = "";
					string correctans = "Correct answer(s): \n";
						answers=null;
						answers = (ArrayList)quest.Info["answers"];
						// Compares the stored score with the report's maxscore; anything below it
						// counts as wrong.
						if(qreport.score < qreport.maxscore) {
							feedback = feedback + "Wrong answer.\n";
						}
						else {
							feedback = feedback + "Correct answer!\n";
						}
						// A single empty box stops the feedback before anything is shown.
						for(int j =0;j<rbs.Count;j++) {
							RichTextBox txt = (RichTextBox) rbs[j];
							if(txt.TextLength ==0) {
								System.Windows.Forms.MessageBox.Show("Please provide an answer","PTS");
								return;
							}
						}
						for(int j=0;j<answers.Count;j++) {
							               
								correctans =correctans+""+((Answer)answers[j]).text+"\n";
								
							
                        
						}

						feedback =feedback+"\n"+correctans;
						

					if(quest.Info.ContainsKey("feedback")) {
						feedback = feedback+"\nExplanation: "+quest.GetText("feedback");
					}

					if(feedback.Length >5) {
						MessageBox.Show(feedback,"PTS Feedback",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					else {
						MessageBox.Show("This item has no associated feedback","PTS Feedback",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					return;

				}
				if(type=="Multiple Response (text)") {
					string feedback = "";
					answers=null;
					answers = (ArrayList)quest.Info["answers"];
					for(int j=0;j<rbs.Count;j++) {
						// Walks the check boxes from last to first. Each checked answer's feedback
						// has '!' and '.' turned into spaces and is trimmed, then gets a '*'
						// appended.
						CheckBox ck = (CheckBox)rbs[rbs.Count-j-1];
						if(ck.Checked) {
							string temp = ((Answer)answers[rbs.Count-j-1]).feedback;
							temp = temp.Replace('!',' ').Trim();
							feedback = feedback+""+temp.Replace('.',' ').Trim()+"*";														
						}
					}	
					if(feedback.Length>3) {							
						// Drops the trailing '*' and turns the rest into commas. For example,
						// checked answers 0 and 2 with feedback "Good." and "No!" give "No*Good*",
						// which becomes "No,Good.".
						feedback = feedback.Substring(0,feedback.Length-1).Replace('*',',');
						feedback = feedback+".";
					}

					
					if(quest.Info.ContainsKey("feedback")) {
						feedback = feedback+"\nExplanation: "+quest.GetText("feedback");
					}
					if(feedback.Length>2) {
						MessageBox.Show(feedback,"PTS Feedback",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					else {
						MessageBox.Show("This item has no associated feedback","PTS Feedback",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					
						
					return;

				}
				if(type.StartsWith("Drop")) {
					string feedback = "";
					string correct = "\nCorrect Answer: \n";
					answers=null;
					answers = (ArrayList)quest.Info["answers"];
					// 5 is the all-or-nothing full score that ComputeScore gives a DropDown List.
					if(qreport.score <5) {
						feedback = feedback + "Wrong answer.\n";
					}
					else {
						feedback = feedback + "Correct answer!\n";
					}
					for(int j=0;j<answers.Count;j++) {
						correct = correct+""+((Answer)answers[j]).text+"\n";
					}	
					feedback = feedback+correct;

					if(quest.Info.ContainsKey("feedback")) {
						feedback = feedback+"\nExplanation: "+quest.GetText("feedback");
					}
					if(feedback.Length>5) {
						MessageBox.Show(feedback,"PTS Feedback",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					else {
						MessageBox.Show("This item has no associated feedback","PTS Feedback",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					return;

				}
				if(type=="Essay") {
					string feedback = "";
				
					// Only the first answer's text is shown as the correct answer for an essay.
					if(quest.Info.ContainsKey("answers") && ((ArrayList)quest.Info["answers"]).Count>0) {
						feedback = feedback+"\nCorrect Answer: "+((Answer)((ArrayList)quest.Info["answers"])[0]).text;
					}

					if(quest.Info.ContainsKey("feedback")) {
						feedback = feedback+"\nExplanation: "+quest.GetText("feedback");
					}
					if(feedback.Length>5) {
						MessageBox.Show(feedback,"PTS Feedback",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					else {
						MessageBox.Show("This items has no associated feedback","PTS Feedback",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					return;
				}
				
			}
			
			
		
		}
		
		private void linkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e) {
			string link = e.LinkText == null ? "" : e.LinkText.Trim();
			if(link.StartsWith("www.", StringComparison.OrdinalIgnoreCase)) {
				link = "http://" + link;
			}
			Uri uri;
			if(Uri.TryCreate(link, UriKind.Absolute, out uri)
				&& (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto)) {
				System.Diagnostics.Process.Start(uri.AbsoluteUri);
			}
		}

		public string GetScore () {
			return qreport.score.ToString();
		}
		public bool HasPicture() {
			return quest.Info.ContainsKey("pictures");
		}
		/// <summary>
		/// Returns null for audio questions or when there is no movie. The PlayerWindow is built on
		/// first access and cached in `pw`.
		/// </summary>
		public PlayerWindow MovieLabel {
			get {
				if(type=="Multiple Choice (audio)") return null;
				if(movielocation=="") return null;
				if(pw==null) {
					pw = new PlayerWindow(this.movielocation);
				}
				return pw;
				
			}
		}
		public PictureBox PictureLabel {
			get {
				if(picturelabel == null) return null;
				return picturelabel;
			}
		}
		public bool HasMedia() {
			return quest.Info.ContainsKey("movies");
		}
		private void LoadMedia() {
			if(type=="Multiple Choice (audio)") return;
			if(!HasMedia()) return;
			// Only the first movie path is used.
			movielocation= ((ArrayList)quest.Info["movies"])[0].ToString();
		}
		private void LoadPicture() {
			if(!HasPicture()) return;
			// A missing or malformed list throws here, and the exception is swallowed, leaving
			// `piclocation` empty.
			try {
				piclocation = ((ArrayList)quest.Info["pictures"])[0].ToString();
			}
			catch (Exception) {}
		}
		public void picturelabelDoubleClick(object sender, EventArgs e) {
			// A malformed picture list leaves piclocation empty, and there is nothing to show.
			if(!HasPicture() || piclocation == "") return;

			PictureForm f = new PictureForm();
			PictureBox pf = new PictureBox();
			pf.Dock = DockStyle.Fill;
			pf.Image = Image.FromFile(piclocation);
			pf.SizeMode = PictureBoxSizeMode.StretchImage;			
			f.panel.Controls.Add(pf);			
			f.Show();
		}
		private void LoadAudio () {
			
		}
		public string GetPicture() {
			return this.piclocation;
		}
		public string GetMovie() {
            
			return this.movielocation;
		}
		/// <summary>
		/// Returns an empty string when there is no hint or the hint text is empty.
		/// </summary>
		public string GetInformation() {
			string h ="";
			if(quest.Info.ContainsKey("hint") && quest.GetText("hint")!="") {				
				h = h + "Hint: "+quest.GetText("hint");
				
				
			}

			return h;
		}
		/// <summary>
		/// Writes the score, status and given answers into `qreport` according to the type. For the
		/// choice types, the checked answer's score string is parsed as an int. If nothing is
		/// checked, the earlier score and given answers are left as they were.
		/// </summary>
		public void ComputeScore() {

			if(type.StartsWith("True/False") || type.StartsWith("Multiple Choice (text)") || type.StartsWith("Composite")) {
				answers=null;
				answers = (ArrayList)quest.Info["answers"];
				for(int j =0;j<rbs.Count;j++) {	
					RadioButton rb = (RadioButton)rbs[j];
					if(rb.Checked) {
						qreport.status = "Answered";
						qreport.score = int.Parse(((Answer)answers[j]).score);
						qreport.givenanswers.Clear();
						qreport.givenanswers.Add(answers[j]);
					}
				}
				return;
			}
			if(type=="DropDown List") {
				answers=null;
				answers = (ArrayList)quest.Info["answers"];
				qreport.givenanswers.Clear();
				// The drop-down score starts at the full 5 and can only fall to 0.
				qreport.maxscore=5;
				qreport.score = 5;
				for(int j=0;j<rbs.Count;j++) {
					// Each combo box is compared with the answer at the same index, walking from
					// the last one. The score is all-or-nothing: any empty or mismatched box drops
					// it from 5 to 0. Any box with a choice marks the item answered.
					ComboBox cb = (ComboBox)rbs[rbs.Count-1-j];
					if(cb.SelectedItem==null) {
						qreport.score=0;
					}
					else {
						qreport.status = "Answered";
						qreport.givenanswers.Insert(0,new Answer(cb.SelectedItem.ToString()));
						if(cb.SelectedItem.ToString() != ((Answer)answers[rbs.Count-1-j]).text) {
							qreport.score=0;
						}
					}
				}
				return;
			}
			// The box at rbs[Count-1-j] is matched with answers[j], so the last box created is
			// tested against the first answer. Each answer text found anywhere in its box adds 5;
			// for example, three blanks with two matches score 10. Any non-empty box marks the
			// item answered.
			if(type.StartsWith("Fill in")) {
				qreport.givenanswers.Clear();
				qreport.score=0;
				answers=null;
				answers = (ArrayList)quest.Info["answers"];
				for(int j=0;j<rbs.Count;j++) {
					RichTextBox txt = (RichTextBox)rbs[rbs.Count-j-1];
					if(txt.TextLength>0) {
						qreport.status="Answered";
					}
					if(txt.Find(((Answer)answers[j]).text,RichTextBoxFinds.None)>=0)
					{
						qreport.score=qreport.score+5;
					}
					Answer a = new Answer();
					a.textrtf = txt.Rtf;
					qreport.givenanswers.Add(a);
					
				}
				return;
			}
			// Each checked answer adds its own score, and a checked answer scored 0 costs 5
			// instead. The total is floored at 0. For example, checks scored 5, 0 and 5 give 5,
			// and checking only a 0-scored answer gives -5, stored as 0.
			if(type=="Multiple Response (text)") {
				qreport.givenanswers.Clear();
				int getscore = 0;
				answers=null;
				answers = (ArrayList)quest.Info["answers"];
				for(int j=0;j<rbs.Count;j++) {
					CheckBox ck = (CheckBox)rbs[j];
					if(ck.Checked) {
						qreport.status = "Answered";
						int currscore = int.Parse(((Answer)answers[j]).score);
						if(currscore ==0) currscore =-5;
						getscore = getscore + currscore;
						qreport.givenanswers.Add(answers[j]);							
					}
				}	
				if(getscore<0) getscore =0;
				qreport.score = getscore;
				return;

			}
			if(type=="Short Answer") {
				qreport.score =0;
				qreport.maxscore = 5;
				int getscore =0;
				RichTextBox txt = (RichTextBox)rbs[0];				
				answers=null;
				answers = (ArrayList)quest.Info["answers"];
				for(int  j =0;j<answers.Count;j++) {
					// Any key found in the text gives 5, however many keys match.
					if(txt.Find(((Answer)answers[j]).text, RichTextBoxFinds.None) >=0) {
						getscore = 5;
					}
				}
				qreport.score = getscore;
				if(txt.TextLength>0) {
					qreport.status="Answered";
				}
				// The response is kept as RTF so the restart constructor can put it back into the
				// box.
				Answer a = new Answer();
				a.textrtf = txt.Rtf;
				qreport.givenanswers.Clear();
				
				qreport.givenanswers.Add(a);
				return;

			}
			// Both the key and the trimmed entry are parsed as ints. An entry that int.Parse
			// rejects, such as "3.5", throws for every key and leaves the score at 0.
			if(type.StartsWith("Numeric")) {
				qreport.score =0;
				qreport.maxscore = 5;
				int getscore =0;
				RichTextBox txt = (RichTextBox)rbs[0];				
				answers=null;
				answers = (ArrayList)quest.Info["answers"];
				for(int  j =0;j<answers.Count;j++) {
					try {
						if((int.Parse(((Answer)answers[j]).text))==int.Parse(txt.Text.Trim())) {
							getscore = 5;
						}
					}
					catch (Exception) {
						getscore = 0;
					}
				}
				qreport.score = getscore;
				if(txt.TextLength>0) {
					qreport.status="Answered";
				}
				Answer a = new Answer();
				a.textrtf = txt.Rtf;
				qreport.givenanswers.Clear();
				qreport.givenanswers.Add(a);
				return;

			}
			// Adds the score of every key answer whose text appears in the essay. maxscore is not
			// set here.
			if(type =="Essay") {
				qreport.score=0;
				RichTextBox txt = (RichTextBox)rbs[0];
				answers=null;
				answers = (ArrayList)quest.Info["answers"];
				for(int  j =0;j<answers.Count;j++) {
					if(txt.Find(((Answer)answers[j]).text, RichTextBoxFinds.None)>=0) {
						qreport.score = qreport.score+int.Parse(((Answer)answers[j]).score);
					}
				}
				if(txt.TextLength>0) {
					qreport.status = "Answered";
				}
				Answer a = new Answer();
				a.textrtf = txt.Rtf;
				qreport.givenanswers.Clear();
				
				qreport.givenanswers.Add(a);
				return;
			}
			// Explanation items are not graded; their given answers are left untouched.
			if(type=="Explanation") {
				qreport.status = "Not Graded";
				qreport.score = 0;
			}
		}
		public string Type {get{return type;} }
		/// <summary>
		/// Stretches each direct child control to the panel's current width.
		/// </summary>
		private void ResizeComponents() {
			foreach(Control cl in this.Controls) {
				cl.Width = this.Width;
			}
			
		}
		private void checkChanged(Object sender, EventArgs e) {
			}
		/// <summary>
		/// Repeatedly moves the last item to a random position, once per item; three items get
		/// three moves. A new Random is created on each pass, and the 10 ms pause lets its
		/// clock-based seed change between passes.
		/// </summary>
		private void Randomize(ArrayList al) {
			if(al.Count <2) return;
			int i = 0;
			while(true) 
			{
				Answer a = (Answer)al[al.Count-1];
				al.RemoveAt(al.Count-1);
				al.Insert(new Random().Next(0,al.Count),a);
				Thread.Sleep(10);
				i++;
                if (i >= al.Count) break;
			}
		}
		/// <summary>
		/// Builds the controls for the question type. The prompt box shows the number from
		/// UtilityClass.GetNumber followed by either the plain "questiontext" or the RTF
		/// "questiondescription". Choice types get one radio button or check box per answer. A
		/// DropDown List gets one combo box per answer, each listing a freshly shuffled copy of
		/// every answer text. Text types get rich text boxes, and Explanation shows only read-only
		/// text. In restart mode, earlier given answers preselect or refill the controls. Any
		/// unmatched type builds nothing and leaves `rtb` null.
		/// </summary>
		private void InitializeComponent() {
			optnalform =new OptionalModulesForm();
			
			
			
			
			if(type== "Multiple Choice (text)" || type == "True/False (text)" || type.StartsWith("Composite"))  {
				rtb = new RichTextBox();
				rtb.Dock = DockStyle.Top;
				rtb.Height =200;
				rtb.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.linkClicked);
				rtb.BorderStyle = BorderStyle.None;
				rtb.AppendText(UtilityClass.GetNumber(index,numbering) +"  ");
				if(!quest.Info.ContainsKey("questiondescription")) rtb.SelectedText= quest.GetText("questiontext");
				else {
					rtb.SelectedRtf = quest.GetText("questiondescription");
				}				
				rtb.ReadOnly = true;
			
				answers=null;
				answers = (ArrayList)quest.Info["answers"];
				for(int j =0;j<answers.Count;j++) {
					RadioButton rb = new RadioButton();
					rb.Text = ((Answer)answers[j]).text;
					rb.Height = 40;
					rb.Width = this.Width;
					rb.Left = 20;
					rb.Dock = DockStyle.Top;
					rbs.Add(rb);sc.Controls.Add(rb);
                    if (restartmode && qreport.givenanswers.Count > 0 && qreport.givenanswers[0].ToString() == ((Answer)answers[j]).text)
                        rb.Checked = true;

				}
				Label ltemp = new Label();
				ltemp.Dock = DockStyle.Top;
				ltemp.BackColor = System.Drawing.SystemColors.Control;
				ltemp.Text = "Please select one of the following choices:";
				
				sc.Controls.Add(ltemp);
				sc.Controls.Add(rtb);

				sc.ScrollControlIntoView(rtb);
				return;
			}
			
			if(type =="DropDown List") {
				rtb = new RichTextBox();
				rtb.Dock = DockStyle.Top;
				rtb.Height =200;
				rtb.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.linkClicked);
				rtb.BorderStyle = BorderStyle.None;
				rtb.AppendText(UtilityClass.GetNumber(index,numbering) +"  ");
				if(!quest.Info.ContainsKey("questiondescription")) rtb.SelectedText= quest.GetText("questiontext");
				else {
					rtb.SelectedRtf = quest.GetText("questiondescription");
				}				
				rtb.ReadOnly = true;
				Label temp = new Label();
				temp.Location = new Point(5,rtb.Location.Y+210);
				temp.BackColor = System.Drawing.SystemColors.Control;
				temp.Text = "Please select one of the following choices:";
				temp.Width= 300;
				sc.Controls.Add(temp);
				this.answers=null;
				answers = new ArrayList();						
				ArrayList tempanswers = (ArrayList)quest.Info["answers"];
				for(int i =0;i<tempanswers.Count;i++) {
					answers.Add(tempanswers[i]);
				}
				Randomize(answers);
				int j =0;
				do {
					ComboBox cb = new ComboBox();
					cb.Location = new Point(5,temp.Location.Y+23+24*(j));
					cb.Width = 300;
					cb.Text= "Click to select";
					rbs.Add(cb);
					for(int k =0;k<answers.Count;k++) {
						cb.Items.Add(((Answer)answers[k]).text);
						if(restartmode && qreport.givenanswers.Count>0 && qreport.givenanswers[0].ToString()==((Answer)answers[k]).text) {
							cb.SelectedText = ((Answer)answers[k]).text;
						}
					}
					sc.Controls.Add(cb);
					Randomize(answers);
					j++;
				} while(j < answers.Count);
				sc.Controls.Add(rtb);
				return;
			}
			if(type =="Multiple Response (text)") {
				rtb = new RichTextBox();
				rtb.Dock = DockStyle.Top;
				rtb.Height =200;
				rtb.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.linkClicked);
				rtb.BorderStyle = BorderStyle.None;
				rtb.ReadOnly = true;

				rtb.AppendText(UtilityClass.GetNumber(index,numbering) +"  ");
				if(!quest.Info.ContainsKey("questiondescription")) rtb.SelectedText= quest.GetText("questiontext");
				else {
					rtb.SelectedRtf = quest.GetText("questiondescription");
				}	
			
				answers=null;
				answers = (ArrayList)quest.Info["answers"];
				for(int j =0;j<answers.Count;j++) {
					CheckBox rb = new CheckBox();
					rb.Checked = false;
                    
					rb.Height = 40;
					rb.CheckedChanged += new EventHandler(checkChanged);
					rb.Text = ((Answer)answers[j]).text;
					rb.Dock = DockStyle.Top;
					rbs.Add(rb);sc.Controls.Add(rb);
                    if (restartmode)
                    {
                        for (int k = 0; k < qreport.givenanswers.Count; k++)
                        {
                            if (qreport.givenanswers[k].ToString() == ((Answer)answers[j]).text)
                            {
                                rb.Checked = true;
                            }
                        }
                    }

				}
				Label temp = new Label();
				temp.Dock = DockStyle.Top;
				temp.BackColor = System.Drawing.SystemColors.Control;
				temp.Text = "Please select one or more of the following choices:";
				sc.Controls.Add(temp);
				sc.Controls.Add(rtb);
				sc.ScrollControlIntoView(rtb);
				return;

			}
			if(quest.GetText("questiontype")=="Explanation") { 
				rtb = new RichTextBox();
				rtb.Dock = DockStyle.Fill;
				rtb.Height =200;
				rtb.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.linkClicked);
				rtb.BorderStyle = BorderStyle.None;
				rtb.AppendText(UtilityClass.GetNumber(index,numbering) +"  ");
				rtb.SelectedText= quest.GetText("questiontext");
				ArrayList temp = (ArrayList)quest.Info["answers"];
				for(int j = 0;j<temp.Count;j++) {
					rtb.SelectedText = ((Answer)temp[j]).text;
				}
				rtb.ReadOnly = true;
				sc.Controls.Add(rtb);

				
			}
			else {
				
				if(quest.GetText("questiontype")=="Fill in Blanks (text)") {
					rtb = new RichTextBox();
					rtb.Dock = DockStyle.Top;
					rtb.Height = 200;
					rtb.BorderStyle = BorderStyle.None;
					rtb.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.linkClicked);
					rtb.AppendText(UtilityClass.GetNumber(index,numbering) +"  ");
					if(!quest.Info.ContainsKey("questiondescription")) rtb.SelectedText= quest.GetText("questiontext");
					else {
						rtb.SelectedRtf = quest.GetText("questiondescription");
					}	
					rtb.ReadOnly = true;
					
					answers = null;
					answers = (ArrayList)quest.Info["answers"];
					for(int i = 0;i<answers.Count;i++) {
                        
						RichTextBox txt = new RichTextBox();
						txt.Multiline = false;
						txt.Dock = DockStyle.Top;
						txt.Height = 23;
						txt.Width= 70;
						txt.BorderStyle = BorderStyle.Fixed3D;
						rbs.Add(txt);
						if(restartmode && qreport.givenanswers[i] != null) {
							txt.SelectedRtf = qreport.givenanswers[i].ToString();
						}
						sc.Controls.Add(txt);
						
					}
					Label temp = new Label();
					temp.Dock = DockStyle.Top;
					temp.BackColor = System.Drawing.SystemColors.Control;
					temp.Text = "Please enter your answer(s) (text) below:";
					sc.Controls.Add(temp);
					
					sc.Controls.Add(rtb);
					sc.ScrollControlIntoView(rtb);
					return;

				}
				if(quest.GetText("questiontype")=="Essay") {
					rtb = new RichTextBox();
					rtb.Dock = DockStyle.Top;
					rtb.Height = 200;
					rtb.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.linkClicked);					
					rtb.AppendText(UtilityClass.GetNumber(index,numbering) +"  ");
					if(!quest.Info.ContainsKey("questiondescription")) rtb.SelectedText= quest.GetText("questiontext");
					else {
						rtb.SelectedRtf = quest.GetText("questiondescription");
					}	
					rtb.BorderStyle = BorderStyle.None;
					rtb.ReadOnly = true;

					RichTextBox txt = new RichTextBox();
					txt.Dock = DockStyle.Fill;
					txt.Height = 120;
					txt.BorderStyle = BorderStyle.Fixed3D;
					txt.Width= 70;
					rbs.Add(txt);
					sc.Controls.Add(txt);

					Label temp = new Label();
					temp.Dock = DockStyle.Top;
					temp.BackColor = System.Drawing.SystemColors.Control;
					temp.Text = "Please enter your answer (text/images/rtf) below:";
					sc.Controls.Add(temp);
					
					sc.Controls.Add(rtb);

					if(restartmode && qreport.status=="Answered") {
						txt.Rtf = ((Answer)qreport.givenanswers[0]).textrtf;
					}
					
					return;

				}
				if(quest.GetText("questiontype")=="Short Answer") {		
					rtb = new RichTextBox();
					rtb.Dock = DockStyle.Top;
					rtb.Height = 200;
					rtb.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.linkClicked);					
					rtb.AppendText(UtilityClass.GetNumber(index,numbering) +"  ");					
					if(!quest.Info.ContainsKey("questiondescription")) rtb.SelectedText= quest.GetText("questiontext");
					else {
						rtb.SelectedRtf = quest.GetText("questiondescription");
					}	
					rtb.BorderStyle = BorderStyle.None;
					rtb.ReadOnly = true;

					RichTextBox txt = new RichTextBox();
					txt.Dock = DockStyle.Top;
					txt.Multiline = false;
					txt.Height = 23;
					txt.BorderStyle = BorderStyle.Fixed3D;
					txt.Width= 70;
					rbs.Add(txt);
					txt.Location = rtb.GetPositionFromCharIndex(rtb.TextLength);
										
					sc.Controls.Add(txt);

										Label temp = new Label();
					temp.Dock = DockStyle.Top;
					temp.BackColor = System.Drawing.SystemColors.Control;
					temp.Text = "Please enter your answer below:";
					sc.Controls.Add(temp);
					
					sc.Controls.Add(rtb);
					if(restartmode && qreport.givenanswers.Count>0) {
						txt.SelectedRtf = ((Answer)qreport.givenanswers[0]).textrtf;
					}
					return;

				}
				if(quest.GetText("questiontype")== "Numeric (integer)") {
					rtb = new RichTextBox();
					rtb.Dock = DockStyle.Top;
					rtb.Height = 200;
					rtb.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.linkClicked);			
					rtb.AppendText(UtilityClass.GetNumber(index,numbering) +"  ");
					if(!quest.Info.ContainsKey("questiondescription")) rtb.SelectedText= quest.GetText("questiontext");
					else {
						rtb.SelectedRtf = quest.GetText("questiondescription");
					}	
					rtb.BorderStyle = BorderStyle.None;
					rtb.ReadOnly = true;
				

					RichTextBox txt = new RichTextBox();
					txt.Dock = DockStyle.Top;
					txt.Multiline = false;
					txt.Height = 23;
					txt.BorderStyle = BorderStyle.Fixed3D;
					txt.Width= 70;
					rbs.Add(txt);
					sc.Controls.Add(txt);
				
					Label temp = new Label();
					temp.Dock = DockStyle.Top;
					temp.BackColor = System.Drawing.SystemColors.Control;
					temp.Text = "Please enter your answer (integer) below:";
					sc.Controls.Add(temp);
					

					sc.Controls.Add(rtb);
					if(restartmode && qreport.givenanswers.Count>0) {
						txt.SelectedRtf = ((Answer)qreport.givenanswers[0]).textrtf;
					}
				}
			}
	
		}
	}
}
