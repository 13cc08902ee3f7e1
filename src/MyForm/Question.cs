/*
 * Keeps a question as a hashtable of named values, with its ID, creation text and a choice count
 * alongside. The constructors either seed defaults or copy an existing table, and Clone makes a
 * copy under a fresh ID. Callers read values through GetText, Get and GetScore, and write them
 * through Add or Info.
 */
using System;
using System.Collections;
using System.Xml;
using System.Windows.Forms;

namespace MyForm
{
	[Serializable()]	
	public class Question
	{
		public Hashtable info;
		public string created;
		
		public string id;
		public int nochoices = 0;
		// One generator for all questions, since generators made within the same clock tick
		// repeat each other's values.
		private static Random random = new Random();
		/// <summary>
		/// Seeds the defaults other members rely on: an "answers" list, a "difficulty" of 1, a
		/// "maxscore" of 0, and the ID mirrored under "id".
		/// </summary>
		public Question()
		{
			info = new Hashtable();
			// IDs run from Q0 to Q999999999; "number" runs from 0 to 99.
			id = "Q"+random.Next(0,1000000000).ToString();
			info["id"] = id;
			info["number"] = random.Next(0,100).ToString();
			info["questiontype"] = " ";
			info["maxscore"] = "0";
			info["difficulty"]="1";
			info["answers"]=new ArrayList();
		}
		public override string ToString()
		{
			string s = "";
			if (info.ContainsKey("questiontext"))
			{
				// Shows at most the first 80 characters of the question text, or empty text when
				// there is none.
				if (info["questiontext"].ToString().Length>80)
				{
					s = info["questiontext"].ToString().Substring(0,80);
				}
				else
				{
					s = info["questiontext"].ToString();
				}
			}
			return s;
		}
		public bool IsChosen
		{
			get
			{
				// An unset flag reads as false; because the flag lives in info, Clone copies it
				// too.
				return info.ContainsKey("ischosen") && (bool)info["ischosen"];
			}
			set
			{
				info["ischosen"]=value;
			}
		}
		public Question Clone()
		{
			Question q = new Question();
			foreach(DictionaryEntry d in info)
			{
				q.Info[d.Key]=d.Value;
			}
			// The clone keeps its own id and a list of answers of its own.
			q.Info["id"] = q.ID;
			// ArrayList.Clone is shallow, so the Answer objects themselves are still shared with
			// the original.
			q.Info["answers"] = ((ArrayList)q.Info["answers"]).Clone();
			q.created = DateTime.Now.ToString();
			q.nochoices = nochoices;
			return q;
		}
		public void GetMultimedia()
		{
		}
		public Question(Hashtable aninfo)
		{
			info = new Hashtable();
			foreach (DictionaryEntry d in aninfo)
			{
				info[d.Key.ToString()]=d.Value;
			}
			// The table must hold "id" and "created", or ToString on the missing value throws;
			// keys are stored as strings.
			id=info["id"].ToString();
			created=info["created"].ToString();
		}
		public Question(XmlNode node)
		{
		}

		public int NoChoices
		{
			get{return nochoices;}
		}

		public void AddText(string choicertfno,string text)
		{
		}
		public string GetScore(string name)
		{
			return (string)info[name];
		}
		public string GetText(string name)
		{
			// Throws if the name is absent, since the indexer returns null; GetScore returns null
			// instead, but throws if the value isn't a string.
			return info[name].ToString();
		}
		public void ResetChoices()
		{
			nochoices = 0;
		}
		public string ID
		{
			get{return id;}
			set{id = value;}
		}
		public Hashtable Info
		{
			get
			{
				return info;
			}
			set
			{
				info = value;
			}
		}
		public bool ContainsKey(string name)
		{
			// A null name answers false rather than letting the Hashtable throw.
			if(name != null && info.ContainsKey(name))
			{
				return true;
			}
			return false;

		}
		public object Get(string name)
		{
			if (name == null) return null;
			return info[name];
		}
		public void RemoveUnrequiredInfo()
		{

		}

		public void Add(string name,object obj)
		{
			info[name]=obj;
		}
	}
}
