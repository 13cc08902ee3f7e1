/*
 * Models a test's authoring data and its results. Section and Dbase keep questions and nested
 * sections in hashtables keyed by ID. PublishedDbase flattens a Dbase's section tree into a list
 * of PublishedSection, each listing the same Question objects, and PublishedSection.GetQuestion
 * hands those out by difficulty. Results gather in QuestionReport, SectionReport and
 * StudentReport, whose UpdateScore calls roll totals up from questions through sections to the
 * whole report before StudentReport.ToString renders it as RTF. Roster and Student keep examinee
 * lists, Assessment keeps published databases and general options, and AssessmentInfo pairs a
 * published database with a report.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
namespace MyForm
{
	/// <summary>
	/// A section as published: a flat list of questions taken from a Section's table, plus a cap on
	/// how many are asked.
	/// </summary>
	[Serializable]
	public class PublishedSection:ISection
	{
		public ArrayList questions;
		public string title;
		public string titlertf;
		public string description;
		public string id;
		/// <summary>
		/// Zero means no cap; see MaxQuestions.
		/// </summary>
		private int maxquestions = 0;
		// One generator for all sections, since generators made within the same clock tick
		// repeat each other's values.
		private static Random random = new Random();
		/// <summary>
		/// Copies the ID, titles and description, and puts the same Question objects, not copies,
		/// into the list, so marking one chosen here marks it in the Section too. The list order
		/// follows the hashtable's enumeration, not the order of insertion.
		/// </summary>
		public PublishedSection(Section asec)
		{
			questions = new ArrayList();
			id = asec.ID;
			title = asec.Title;
			titlertf = asec.TitleRtf;
			description = asec.Description;
			foreach(DictionaryEntry d in asec.Questions)
			{
				questions.Add(d.Value);
			}
		}

		public override string ToString()
		{
			return title+ " id: "+id;
		}

		public PublishedSection(string stitle)
		{
			questions = new ArrayList();
			// Next(100,999) excludes 999, so IDs run from S100 to S998 and can repeat.
			id = "S"+random.Next(100,999).ToString();
			title=stitle;
			titlertf = "";
			description = "";
		}
		/// <summary>
		/// Returns a Question from a PublishedSection,
		/// depending on its difficulty.
		/// </summary>
		public Question GetQuestion(int diff)
		{

			// Returns the first question in list order whose "difficulty" text equals diff and
			// that isn't chosen yet, then marks it chosen so the next call moves on. For example,
			// two difficulty-2 questions give the first, then the second, then null. GetText
			// throws if a question lacks "difficulty".
			for (int i=0;i<questions.Count;i++)
			{
				Question q = (Question)questions[i];
				if (q.GetText("difficulty")==diff.ToString() &&  q.IsChosen==false)
				{
					q.IsChosen = true;
					return q;
				}
			}
			return null;
		}
		/// <summary>
		/// The max number of questions to be asked.
		/// </summary>
		public int MaxQuestions
		{
			get
			{
				// A cap applies only when it is positive and below the count: with 12 questions a
				// cap of 5 gives 5, while 0 or 20 gives 12.
				if (maxquestions>0 && maxquestions<questions.Count)
				{
					return maxquestions;
				}
				else
				{
					return questions.Count;
				}
			}
			set{maxquestions = value;}
		}

		public string ID
		{
			get
			{
				return id;
			}
			set
			{
				id=value;
			}
		}
		public ArrayList Questions
		{
			get
			{
				return questions;
			}
			set
			{
				questions=value;
			}
		}

		public string Title
		{
			get
			{
				return title;
			}
			set
			{
				// Setting null throws, since ToString is called on the value; the same holds for
				// TitleRtf and Description.
				title=value.ToString();
			}
		}
		public string TitleRtf
		{
			get
			{
				return titlertf;
			}
			set
			{
				titlertf=value.ToString();
			}
		}

		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description=value.ToString();
			}
		}

		public bool HasQuestions()
		{
			return (questions.Count>0);
		}
		public bool HasQuestion(string id)
		{
			for (int i=0;i<questions.Count;i++)
			{
				if (((Question)questions[i]).ID==id) 
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// IDs stay unique within the list: a question whose ID is already present is ignored.
		/// </summary>
		public void AddQuestion(Question quest)
		{
			for (int i=0;i<questions.Count;i++)
			{
				if (((Question)questions[i]).ID==quest.ID) 
				{
					return;
				}
			}
			questions.Add(quest);
		}
		public void RemoveQuestion(Question question)
		{
			for(int i=0;i<questions.Count;i++)
			{
				if (((Question)questions[i]).ID==question.ID)
				{
					questions.RemoveAt(i);
				}
			}
		}
		public void RemoveQuestion(string id)
		{
			for(int i=0;i<questions.Count;i++)
			{
				if (((Question)questions[i]).ID==id)
				{
					questions.RemoveAt(i);
				}
			}
		}
	}

	/// <summary>
	/// A Dbase flattened for publishing: its sections as a list of PublishedSection, and an options
	/// table that every constructor fills with a "settings" entry.
	/// </summary>
	[Serializable]
	public class PublishedDbase:IDbase
	{
		public string name;
		public string id;
		public ArrayList sections = new ArrayList();
		public Hashtable options = new Hashtable();
		/// <summary>
		/// Set only by the Settings setter; the constructors store settings straight into the table
		/// and leave this false.
		/// </summary>
		public bool optionsset = false;
		public PublishedDbase(Dbase db,FentaDex.Utilities.CompileOptions.OptionsSettings settings)
		{
			id = db.ID;
			string title = db.Name;
			char[] titlechar = title.ToCharArray();
			ArrayList backslashes = new ArrayList();
			for (int k=0;k<title.Length;k++)
			{
				if (titlechar[k]=='\\')
				{
					backslashes.Add(k); // locate the backslashes in the string
				}
			}
			// Keeps the text after the last backslash, without its extension: "C:\\tests\\Bio.tdb"
			// gives "Bio". A name with no backslash, such as "Untitled", is taken whole.
			int start = (backslashes.Count>0) ? (int)backslashes[(backslashes.Count-1)]+1 : 0;
			name = System.IO.Path.GetFileNameWithoutExtension(title.Substring(start)); // get the title of the database
			options["settings"] = settings;
			// Each top-level section is added before its own subsections, which ProcessSection
			// appends depth first. A database holding A, which contains A1, and B yields A, A1, B,
			// though the order among siblings follows hashtable enumeration.
			foreach(DictionaryEntry xsec in db.Sections)
			{
				Section s = (Section)xsec.Value;
				PublishedSection p = new PublishedSection(s);


				sections.Add(p);
		
				if (s.HasSections())
				{
					ProcessSection(s);
				}
			}
		}

		public void GetMultimedia()
		{
		}
		/// <summary>
		/// Recurses once per nesting level, so stack use grows with the depth of the section tree.
		/// </summary>
		private void ProcessSection(Section sec)
		{
			foreach(DictionaryEntry d in sec.Sections)
			{
				Section s = (Section)d.Value;
				PublishedSection p = new PublishedSection(s);


				sections.Add(p);
		
				if (s.HasSections())
				{
					ProcessSection(s);
				}
			}

		}
		public PublishedDbase()
		{
			name="untitled";
			options["settings"]= new FentaDex.Utilities.CompileOptions.OptionsSettings();
			// A new Random each time, seeded from the clock; the ID runs from 0 to 8999999.
			id = new Random().Next(0,9000000).ToString();
		}
		public PublishedDbase(string aname)
		{
			name=aname;
			options["settings"]= new FentaDex.Utilities.CompileOptions.OptionsSettings();
			id = new Random().Next(0,9000000).ToString();
		}

		public FentaDex.Utilities.CompileOptions.OptionsSettings Settings
		{
			// Cast back from the options table, so any other kind of value stored under "settings"
			// through AddOption or Options makes this throw.
			get{return (FentaDex.Utilities.CompileOptions.OptionsSettings)options["settings"];}
			set
			{
				options["settings"]= value;
				optionsset = true;
			}
		}
		public bool Dirty
		{
			get
			{
				// A missing "dirty" entry reads as false.
				if (options.ContainsKey("dirty")==false) return false;
				return (bool)options["dirty"];
			}
			set{options["dirty"]=value;}
		}
		public bool Optionsset
		{
			get{return optionsset;}
			set{optionsset=value;}
		}
		public string ID
		{
			get
			{
				return id;
			}
			set
			{
				id=value;
			}
		}
		public Hashtable Options
		{
			get
			{
				return options;
			}
			set
			{
				options=value;
			}
		}
		public ArrayList Sections
		{
			get
			{
				return sections;
			}
			set
			{
				sections=value;
			}
		}
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name=value;
			}
		}
		
		public bool HasSection(string sectionid)
		{
			for (int i=0;i<sections.Count;i++)
			{
				if (((PublishedSection)sections[i]).ID==sectionid) 
				{
					return true;
				}
			}
			return false;
		}

		
		
		public bool HasSections()
		{
			return (sections.Count>0);
		}

		public bool HasOption(string optionname)
		{
			return options.ContainsKey(optionname);
		}
		public void AddSection(PublishedSection section)
		{
			sections.Add(section);
		}
		public void AddOption(string optionname, object optionvalue)
		{
			options[optionname]=optionvalue;
		}
		public void RemoveOption(string optionname)
		{
			options.Remove(optionname);
		}
		/// <summary>
		/// Matches by reference, not by ID.
		/// </summary>
		public void RemoveSection(PublishedSection section)
		{
			for(int i=0;i<sections.Count;i++)
			{
				if (sections[i]==section) 
				{
					sections.RemoveAt(i);
				}
			}
		}
		
		/// <summary>
		/// Returns the first section whose ID matches, or null.
		/// </summary>
		public PublishedSection GetSection(string sectionid)
		{
			for (int i=0;i<sections.Count;i++)
			{
				if (((PublishedSection)sections[i]).ID==sectionid) 
				{
					return (PublishedSection)sections[i];
				}
			}
			return null;
		}
		/// <summary>
		/// Removes every section with this title; unlike the other overload, it does not match by
		/// ID.
		/// </summary>
		public void RemoveSection(string sectiontitle)
		{
			for(int i=0;i<sections.Count;i++)
			{
				if (((PublishedSection)sections[i]).Title==sectiontitle)
				{
					sections.RemoveAt(i);
					// Steps back so the section that moves into the removed slot is still checked.
					i--;
				}
			}
		}
		public override string ToString()
		{
			return name;
		}

	}
	/// <summary>
	/// Pairs a published database with one examinee's report; date is the local creation time in
	/// the current culture's format.
	/// </summary>
	[Serializable]
	public class AssessmentInfo
	{
		public StudentReport report;
		public PublishedDbase dbase;
		public string name;
		public string date;
		public string status="Suspended";
		public AssessmentInfo(PublishedDbase ast,StudentReport rep)
		{
			dbase = ast;
			date = DateTime.Now.ToString();
			name = ast.Name;
			report=rep;

		}
	}
	/// <summary>
	/// Keeps published databases and a general options table; Location and Password live in that
	/// table and read as empty text until set.
	/// </summary>
	[Serializable]
	public class Assessment
	{
		private Hashtable generaloptions;
		private ArrayList pubdbases;
		private string name;
		public Assessment()
		{
			generaloptions = new Hashtable();
			pubdbases = new ArrayList();
			name="";
		}
		public Assessment(string text)
		{
			generaloptions = new Hashtable();
			pubdbases = new ArrayList();
			name=text;
		}
		public string Name
		{
			get
			{return name;}
			set{name = value;}
		}
		public string Location
		{
			get
			{
				if (generaloptions.ContainsKey("location"))
				{
					return generaloptions["location"].ToString();
				}
				else
				{
					return "";
				}
			}
			set
			{
				generaloptions["location"]=value;
			}
		}
		public string Password
		{
			get
			{
				if (generaloptions.ContainsKey("password"))
				{
					return generaloptions["password"].ToString();
				}
				else
				{
					return "";
				}
			}
			set
			{
				generaloptions["password"]=value;
			}
		}
		public ArrayList PubDbases
		{
			get{return pubdbases;}
			set{pubdbases = value;}
		}
		public Hashtable Options
		{
			get{return generaloptions;}
			set{generaloptions = value;}
		}
	}
	/// <summary>
	/// Each constructor fills any name part it isn't given with empty text.
	/// </summary>
	[Serializable]
	public class Student
	{
		private string id;
		private string lastname;
		private string firstname;
		private string groupname;
		public Student (string anid, string first, string last)
		{
			id=anid;
			firstname=first;
			lastname=last;
			groupname="";
		}
		public Student (string anid, string first, string last, string group)
		{
			id=anid;
			firstname=first;
			lastname=last;
			groupname=group;
		}
		public Student (string anid, string first)
		{
			id=anid;
			firstname=first;
			lastname="";
			groupname="";
		}
		public Student(string anid)
		{
			id=anid;
			firstname="";
			lastname="";
			groupname="";
		}
		public string ID
		{
			get
			{
				return id;
			}
			set
			{
				id=value;
			}
		}
		public string GroupName
		{
			get
			{
				return groupname;
			}
			set
			{
				groupname=value;
			}
		}
		public string LastName
		{
			get
			{
				return lastname;
			}
			set
			{
				lastname=value;
			}
		}
		public string FirstName
		{
			get
			{
				return firstname;
			}
			set
			{
				firstname=value;
			}
		}
	}
	[Serializable]
	public class Roster
	{
		private string name;
		private ArrayList students;
		public Roster(string aname)
		{
			name = aname;
			students = new ArrayList();
		}
		public string Name
		{
			get
			{
				return name;
			}
		}
		public ArrayList Students
		{
			get
			{
				return students;
			}
			set
			{
				students=value;
			}
		}
		public bool HasStudent(Student info, bool id, bool fname, bool lname, bool gname)
		{
			// A roster named "None" accepts every student without checking.
			if (name=="None") return true;
			// Only the flagged fields are compared, and one matching student is enough. With all
			// four flags false the first student matches, so any non-empty roster returns true.
			for (int i=0;i<students.Count;i++)
			{
				Student s = (Student)students[i];
				bool sameitems = true;
				if (id && s.ID !=info.ID) sameitems = false;
				if (fname && s.FirstName !=info.FirstName) sameitems = false;
				if (lname && s.LastName !=info.LastName) sameitems = false;
				if (gname && s.GroupName !=info.GroupName) sameitems = false;
				if (sameitems) return true;
			}
			return false;
		}
		/// <summary>
		/// Matches by reference only, so a separate Student with equal fields isn't found;
		/// AddStudent and RemoveStudent work the same way.
		/// </summary>
		public bool HasStudent(Student info)
		{
			for (int i=0;i<students.Count;i++)
			{
				Student s = (Student)students[i];
				if (s ==info)
				{
					return true;
				}
			}
			return false;
		}
		public void RemoveStudent(Student info)
		{
			for(int i=0;i<students.Count;i++)
			{
				Student s = (Student)students[i];
				if (s == info)
				{
					students.RemoveAt(i);
					return;
				}
			}
		}
		/// <summary>
		/// Adding the same object twice does nothing, but an equal yet distinct Student is added.
		/// </summary>
		public void AddStudent (Student info)
		{
			for(int i=0;i<students.Count;i++)
			{
				Student s=(Student)students[i];
				if (s == info)
				{
					return;
				}
			}
			students.Add(info);
		}
		/// <summary>
		/// Finds the first student with old's ID and copies the ID, first and last name from
		/// updated into that object in place; the group name stays as it is. Nothing happens if no
		/// ID matches.
		/// </summary>
		public void EditStudent(Student old, Student updated)
		{
			for(int i=0;i<students.Count;i++)
			{
				Student s=(Student)students[i];
				if (s.ID == old.ID)
				{
					s.ID = updated.ID;
					s.FirstName = updated.FirstName;
					s.LastName = updated.LastName;
					return;
				}
			}
		}

		public override string ToString()
		{
			return name;
		}
	}
	/// <summary>
	/// Holds one examinee's results per section and the rolled-up totals; score and maxscore are
	/// only current after UpdateScore.
	/// </summary>
	[Serializable]
	public class StudentReport
	{
		public Student info;
		public string astname;
		public ArrayList sreports;
		public string date;
		public int score = 0;
		public int maxscore = 0;
		public SectionReport currreport = null;
		public int currindex = 0;
		public StudentReport (Student sinfo)
		{
			info = sinfo;
			astname = "";
			sreports = new ArrayList();
			date = DateTime.Now.ToString();
		}
		public StudentReport (Student sinfo, string name)
		{
			info = sinfo;
			astname = name;
			sreports = new ArrayList();
			date = DateTime.Now.ToString();
		}
		public override string ToString()
		{
			// Builds the report in a throwaway RichTextBox so plain lines and RTF fragments can be
			// mixed, then returns the box's Rtf.
			RichTextBox temp = new RichTextBox();
			temp.Font = new Font("Tahoma",8.25f,FontStyle.Bold,GraphicsUnit.Point,((Byte)(0)));
			// The RTF of an empty RichTextBox, used below to tell answers with real rich text from
			// those that have only plain text.
			string emptyrtf = new Answer().textrtf;
			temp.AppendText("Test Report for " +info.FirstName + " " + info.LastName);
			temp.AppendText("\n");
			temp.AppendText("Title of Test: " +this.astname+"\n");
			temp.AppendText("Total Score: "+this.score.ToString()+"\n");
			temp.AppendText("Maximum Score: "+this.maxscore.ToString()+"\n");
			temp.AppendText("Percent Score: "+this.GetScore()+"\n");
			temp.AppendText("\n____________________________________________________________");
			temp.AppendText("\nChapter Reports");
			for (int i=0;i<sreports.Count;i++)
			{
				temp.AppendText("\n");
				temp.AppendText("\n");
				SectionReport s = (SectionReport)sreports[i];
				temp.AppendText("Chapter "+(i+1).ToString()+" - ");
				if (s.title!="")
				{
					temp.SelectedText = s.title.Trim()+"\n";
				}
				else
				{
					temp.SelectedText = s.titletext+"\n";
				}
				temp.AppendText("Chapter Score: "+s.score.ToString()+"\n");
				temp.AppendText("Maximum Score: "+s.maxscore.ToString()+"\n");
				temp.AppendText("Number of Questions: "+s.numofquests.ToString()+"\n");
				temp.AppendText("\n");

				for (int j =0;j<s.qreports.Count;j++)
				{
					temp.AppendText("\n");
					QuestionReport q = (QuestionReport)s.qreports[j];
					temp.AppendText("Question "+(j+1).ToString()+"\n");
					// A question description is inserted as RTF; without one, the plain question
					// text is used.
					if (q.description!="")
					{
						temp.SelectedRtf = q.description.Trim();
					}
					else
					{
						temp.SelectedText = q.descriptiontext+"\n";
					}
					// Any status other than "Answered" prints as Skipped, including the default
					// "Not yet graded".
					if (q.status !="Answered") temp.AppendText("Status: Skipped"+"\n");
					else temp.AppendText("Status: "+q.status +"\n");
					temp.AppendText("Score: "+q.score.ToString()+"\n");
					temp.AppendText("Maximum Score: "+q.maxscore.ToString()+"\n");
					if (q.status =="Answered" && q.givenanswers.Count>0 && q.givenanswers!=null)
					{
						temp.AppendText("Examinee's Response: ");
						for (int k =0;k<q.givenanswers.Count;k++)
						{
							Answer a = (Answer)q.givenanswers[k];
							// Each answer is written as RTF when its textrtf differs from the
							// empty-box RTF, and otherwise as plain text; several answers run on
							// without separators.
							if (a.textrtf!=emptyrtf)
							{
								temp.SelectedRtf = a.textrtf;
							}
							else
							{
								temp.SelectedText = a.text;
							}
						}
						temp.AppendText("\n");
					}
					temp.AppendText("Correct Response: ");
					for (int k =0;k<q.correctanswers.Count;k++)
					{
						Answer a = (Answer)q.correctanswers[k];
						if (a.textrtf!=emptyrtf)
						{
							temp.SelectedRtf = a.textrtf;
						}
						else
						{
							temp.SelectedText = a.text;
						}
					}
					temp.AppendText("\n");
				}
			}
			string t = temp.Rtf;
			Font font = temp.Font;
			temp.Dispose();
			font.Dispose();
			// Replaces each run of three newline characters in the RTF string with one.
			t = t.Replace("\n\n\n","\n");
			return t;
		}

		
		public void AddReport(SectionReport srep)
		{
			sreports.Add(srep);
		}
		/// <summary>
		/// Returns the report just before the one with the same section ID, the matched report
		/// itself when it is first, and null when none matches. With reports for S1, S2 and S3,
		/// asking with S2 gives S1, and asking with S1 gives S1.
		/// </summary>
		public SectionReport PreviousReport(SectionReport srep)
		{
			for (int i=0;i<sreports.Count;i++)
			{
				SectionReport s = (SectionReport)sreports[i];
				if (s.sectionid == srep.sectionid)
				{
					if (i>0)
					{
						return (SectionReport)sreports[i-1];
					}
					else
					{
						return (SectionReport)sreports[i];
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Updates each section report, then adds up their totals.
		/// </summary>
		public void UpdateScore()
		{
			// Resetting first means a repeated call recounts rather than adding to the old totals.
			score = 0;
			maxscore = 0;
			for(int i=0;i<sreports.Count;i++)
			{
				((SectionReport)sreports[i]).UpdateScore();
				score+=((SectionReport)sreports[i]).score;
				maxscore+=((SectionReport)sreports[i]).maxscore;
			}
		}
		
		public string GetScore()
		{
			if (maxscore!=0)
			{
				// Truncates toward zero: a score of 7 out of 9 gives 0.777… times 100, which is
				// 77.7…, shown as "77%". A zero maximum skips the division and gives "0%".
				return ((int)((float)((float)score/(float)maxscore)*100)).ToString()+"%";
			}
			else
			{
				return "0%";
			}
		}
		public string TotalScore()
		{
			return score.ToString();
		}
	}
	/// <summary>
	/// Per-section results: the question reports plus totals that UpdateScore recomputes.
	/// </summary>
	[Serializable]
	public class SectionReport
	{		
		public string sectionid;
		public ArrayList qreports = new ArrayList();
		public string title = "";
		public string titletext = "";
		public int score = 0;
		public int maxscore = 0;
		public int numofquests=0;
		public int index = 0;
		public SectionReport(PublishedSection psec,int i)
		{
			sectionid = psec.ID;
			// title holds the RTF title when the section has one, and otherwise titletext holds
			// the plain title; the other field stays empty, which is how ToString chooses between
			// them.
			if (psec.TitleRtf!="")
			{
				title = psec.TitleRtf;
			}
			else
			{
				titletext = psec.Title;
			}
			// The count is taken at construction, and later changes to the section don't update
			// it.
			numofquests = psec.Questions.Count;
			index = i;
		}

		public void AddReport(QuestionReport qrep)
		{
			qreports.Add(qrep);
		}
		
		/// <summary>
		/// Sums each question report's score and maxscore after resetting, so it can be called
		/// repeatedly; StudentReport.UpdateScore calls it for each section first.
		/// </summary>
		public void UpdateScore()
		{
			score = 0;
			maxscore = 0;
			for(int i=0;i<qreports.Count;i++)
			{
				score+=((QuestionReport)qreports[i]).score;
				maxscore +=((QuestionReport)qreports[i]).maxscore;
			}
		}
		public string GetScore()
		{
			if (maxscore!=0)
			{
				return ((int)((float)((float)score/(float)maxscore)*100)).ToString()+"%";
			}
			else
			{
				return "0%";
			}
		}
	}

	[Serializable]
	public class QuestionReport
	{
		public string questionid;
		public ArrayList correctanswers;
		public ArrayList givenanswers;
		public int score;
		public int maxscore;
		public string description="";
		public string descriptiontext="";
		public string status="Not yet graded";
		public QuestionReport(Question quest)
		{
			// Prefers the "questiondescription" entry; without it the plain "questiontext" is
			// used, and GetText throws if that is missing too.
			if (quest.Info.ContainsKey("questiondescription"))
			{
				description = quest.GetText ("questiondescription");
			}
			else
			{
				descriptiontext = quest.GetText ("questiontext");
			}
			questionid = quest.ID;
			score = 0;
			if (quest.Info.ContainsKey("maxscore"))
			{
				// The stored text must parse as an integer, or construction throws.
				maxscore = Int32.Parse (quest.GetText ("maxscore"));
			}
			else
			{	
				maxscore=0;
			}
			correctanswers = new ArrayList();
			ArrayList answers = (ArrayList)quest.Info["answers"];
			for(int i=0;i<answers.Count;i++)
			{
				// An answer counts as correct when it scores points; wrong answers score "0".
				// "answers" must be present or the loop throws.
				if ( ((Answer)answers[i]).score != "0")
				{
					correctanswers.Add (answers[i]);
				}
			}
			givenanswers = new ArrayList();
		}
	}
	/// <summary>
	/// An authoring section: questions and subsections sit in hashtables keyed by ID, so adding an
	/// item whose ID is already present replaces the earlier one.
	/// </summary>
	[Serializable]
	public class Section:ISection
	{		
		public Hashtable questions;
		public Hashtable sections;
		public string title;
		public string titlertf;
		public string db;
		public string description;
		public string id;
		// One generator for all sections, since generators made within the same clock tick
		// repeat each other's values.
		private static Random random = new Random();

		/// <summary>
		/// titlertf and description stay null here and in the titled constructor until set.
		/// </summary>
		public Section()
		{
			questions = new Hashtable();
			sections = new Hashtable();
			id = "S"+random.Next(100,999).ToString();
			title= "untitled";
			db = "";
		}
		/// <summary>
		/// Carries over only the title and cloned questions, each under a fresh question ID. The
		/// clone gets its own section ID, and subsections, the RTF title and the description are
		/// not copied.
		/// </summary>
		public Section Clone()
		{
			Section clone = new Section(title);
			if (questions.Keys.Count>0)
			{
				foreach(DictionaryEntry d  in questions)
				{
					clone.AddQuestion(((Question)d.Value).Clone());
				}
			}
			return clone;
		}
		public Section(string stitle)
		{
			sections = new Hashtable();
			questions = new Hashtable();
			id = "S"+random.Next(100,999).ToString();
			title=stitle;
			db = "";
		}
		public string ID
		{
			get
			{
				return id;
			}
			set
			{
				id=value;
			}
		}
		public string BelongsTo
		{
			get
			{
				return db;
			}
			set{db = value.ToString();}
		}
		public Hashtable Sections
		{
			get
			{
				return sections;
			}
			set
			{
				sections=value;
			}
		}
		public Hashtable Questions
		{
			get
			{
				return questions;
			}
			set
			{
				questions=value;
			}
		}
		public string Title
		{
			get{return title;}
			set{title = value.ToString();}
		}

		public string TitleRtf
		{
			get{return titlertf;}
			set{titlertf = value.ToString();}
		}

		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description=value.ToString();
			}
		}
		public bool HasQuestion(Question quest)
		{
			return questions.ContainsKey(quest.ID);
		}

		public bool HasQuestions()
		{
			return (questions.Keys.Count>0);
		}

		public bool HasSections()
		{
			return (sections.Keys.Count>0);
		}
		public bool HasQuestion(string id)
		{
			return questions.ContainsKey(id);
		}
		public void AddSection(Section section)
		{
			sections[section.ID]=section;
		}
		public void AddQuestion(Question quest)
		{
			questions[quest.ID]=quest;
		}
		public void RemoveQuestion(Question quest)
		{
			questions.Remove(quest.ID);
		}
		public void RemoveSection(Section section)
		{
			sections.Remove(section.ID);
		}
		public void RemoveQuestion(string id)
		{
			questions.Remove(id);
		}
		public Question GetQuestion(string id)
		{
			// Null returns null up front, since a Hashtable indexer throws on a null key; an
			// unknown ID also gives null.
			if (id == null) return null;
			return (Question)questions[id];
		}
		public Section GetSection(string id)
		{
			if (id == null) return null;
			return (Section)sections[id];
		}


	}
	/// <summary>
	/// The editable database: top-level sections keyed by ID and an options table.
	/// </summary>
	[Serializable]
	public class Dbase:IDbase
	{
		public Hashtable sections;
		public Hashtable options;
		public string name;
		public string id;
		public Hashtable sectionlist;
		public Dbase()
		{
			sections = new Hashtable();
			options = new Hashtable();
			sectionlist = new Hashtable();
			name="Untitled";
			// A fresh Random per instance, seeded from the clock; the ID runs from 0 to 8999999.
			id = new Random().Next(0,9000000).ToString();
		}
		public Dbase(string aname)
		{
			sections = new Hashtable();
			options = new Hashtable();
			sectionlist = new Hashtable();
			name=aname;
			id = new Random().Next(0,9000000).ToString();
		}
		public string ID
		{
			get
			{
				return id;
			}
			set
			{
				id=value;
			}
		}
		public bool Dirty
		{
			// False unless a "dirty" entry exists and is true.
			get{return (options.ContainsKey("dirty") && (bool)options["dirty"]);}
			set{options["dirty"]=value;}
		}
		public Hashtable Options
		{
			get
			{
				return options;
			}
			set
			{
				options=value;
			}
		}
		public Hashtable SectionList
		{
			get
			{
				return sectionlist;
			}
			set
			{
				sectionlist=value;
			}
		}
		public Hashtable Sections
		{
			get
			{
				return sections;
			}
			set
			{
				sections=value;
			}
		}
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name=value;
			}
		}
		public bool HasSection(string sectionid)
		{
			return sections.ContainsKey(sectionid);
		}
		
		public bool HasSections()
		{
			return (sections.Keys.Count>0);
		}

		public bool HasOption(string optionname)
		{
			return options.ContainsKey(optionname);
		}
		public void AddSection(Section section)
		{
			sections[section.ID]=section;
		}
		public void AddOption(string optionname, object optionvalue)
		{
			options[optionname]=optionvalue;
		}
		public void RemoveOption(string optionname)
		{
			options.Remove(optionname);
		}
		public void RemoveSection(Section section)
		{
			sections.Remove(section.ID);
		}
		public void RemoveSection(string sectionid)
		{
			sections.Remove(sectionid);
		}
	}

}
