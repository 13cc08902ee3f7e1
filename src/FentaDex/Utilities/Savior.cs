using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace FentaDex.Utilities
{
	/// <summary>
	/// Writes [Serializable] objects to files and reads them back, in binary form.
	/// </summary>
	public class Savior
	{
		public static void SaveToFile(object obj, string path)
		{
			using(FileStream fs = new FileStream(path, FileMode.Create))
			{
				new BinaryFormatter().Serialize(fs, obj);
			}
		}

		public static object ReadFromFile(string path)
		{
			using(FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				return new BinaryFormatter().Deserialize(fs);
			}
		}
	}
}
