/*
 * Two Panel subclasses that fill their parent with a borderless RichTextBox. SectionPanel shows a
 * published section's RTF title and description and builds its SectionReport, while DbasePanel
 * shows plain text in bold Tahoma.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

namespace ZalbeTra.Player
{
	public class SectionPanel:Panel
	{
		private MyForm.PublishedSection psec;
		private RichTextBox rtb;
		public MyForm.SectionReport sreport;
		public int index;
		private string numbering;

		public SectionPanel(MyForm.PublishedSection section,int i,string format)
		{
			index = i;
			numbering = format;
			psec = section;
			sreport = new MyForm.SectionReport(section,i);
			sreport.title = section.Title;
			InitializeComponent();
		}

		public override string ToString()
		{
			return psec.Title + " Instructions/objectives";
		}

		private void InitializeComponent()
		{
			rtb = new RichTextBox();
			// An empty RTF string is skipped; Mono's RichTextBox throws on it.
			if(psec.TitleRtf != "")
			{
				rtb.SelectedRtf = psec.TitleRtf;
			}
			rtb.AppendText("\n\n");
			if(psec.Description != "")
			{
				rtb.SelectedRtf = psec.Description;
			}
			rtb.Dock = DockStyle.Fill;
			rtb.BorderStyle = BorderStyle.None;
			rtb.ReadOnly=true;
			Controls.Add(rtb);
			Dock = DockStyle.Fill;
		}
	}

	public class DbasePanel:Panel
	{
		private RichTextBox rtb;
		private string name="";
		public DbasePanel(string text, string aname)
		{
			name = aname;
			InitializeComponent();
			// rtb exists only after InitializeComponent, so the text is inserted after that call.
			rtb.SelectedText = text;
			rtb.ReadOnly = true;
		}

		private void InitializeComponent()
		{
			rtb = new RichTextBox();
			rtb.Font = new Font("Tahoma",10.25f,FontStyle.Bold,GraphicsUnit.Point,((byte)(0)));
			rtb.LinkClicked += new LinkClickedEventHandler(linkClicked);
			rtb.Dock = DockStyle.Fill;
			rtb.BorderStyle = BorderStyle.None;
			Controls.Add(rtb);
			Dock = DockStyle.Fill;
		}
		/// <summary>
		/// Only absolute http, https or mailto links reach Process.Start; unparsable links and
		/// other schemes are ignored.
		/// </summary>
		private void linkClicked(object sender, LinkClickedEventArgs e)
		{
			System.Uri uri;
			if (!System.Uri.TryCreate(e.LinkText, System.UriKind.Absolute, out uri))
				return;
			if (uri.Scheme != System.Uri.UriSchemeHttp &&
				uri.Scheme != System.Uri.UriSchemeHttps &&
				uri.Scheme != System.Uri.UriSchemeMailto)
				return;
			Process.Start(uri.AbsoluteUri);
		}
		public override string ToString()
		{
			return "Instructions";
		}
	}
}
