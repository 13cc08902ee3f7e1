// Stand-in for the installer's first-run helper, runonce.exe, which cannot be had. PTS's Main
// starts it once with "code,expires,installed,flag"; it writes forms.dll in the working folder,
// each comma-separated field encrypted on its own line, and nothing of its own.
using System.IO;
using ZalbeTra.Utilities;

namespace Runonce
{
	public class Program
	{
		public static void Main(string[] args)
		{
			using(StreamWriter write = new StreamWriter("forms.dll"))
			{
				foreach(string field in args[0].Split(','))
				{
					write.WriteLine(DecryptText.Encrypt_Click(field));
				}
			}
		}
	}
}
