/*
 * Encrypts and decrypts text with RC4 through three public fields. Set EncryptionKey, then set
 * either InClearText before Encrypt or CryptedText before Decrypt, and read the other field. Both
 * directions run the same Crypt, because XOR with the same keystream undoes itself. The clear side
 * is UTF-8 text, and the encrypted side has two upper-case hex digits per byte.
 */
using System;
using System.Text;

namespace ZalbeTra.Utilities
{
	/// <summary>
	/// RC4 stream cipher. CryptedText holds the cipher bytes as hex, so each encrypted field stays
	/// on one line of text.
	/// </summary>
	public class RC4Engine
	{
		public string EncryptionKey = "";
		public string InClearText = "";
		public string CryptedText = "";

		public void Encrypt()
		{
			byte[] data = Crypt(Encoding.UTF8.GetBytes(InClearText));
			StringBuilder hex = new StringBuilder();
			foreach(byte b in data)
			{
				hex.Append(b.ToString("X2"));
			}
			CryptedText = hex.ToString();
		}

		public void Decrypt()
		{
			// Two hex digits make one byte; the integer division drops an odd trailing digit.
			byte[] data = new byte[CryptedText.Length/2];
			for(int i=0;i<data.Length;i++)
			{
				data[i] = Convert.ToByte(CryptedText.Substring(i*2, 2), 16);
			}
			InClearText = Encoding.UTF8.GetString(Crypt(data));
		}

		private byte[] Crypt(byte[] data)
		{
			byte[] key = Encoding.UTF8.GetBytes(EncryptionKey);
			byte[] s = new byte[256];
			for(int i=0;i<256;i++)
			{
				s[i] = (byte)i;
			}
			int j = 0;
			for(int i=0;i<256;i++)
			{
				j = (j + s[i] + key[i % key.Length]) & 255;
				byte t = s[i]; s[i] = s[j]; s[j] = t;
			}
			byte[] result = new byte[data.Length];
			int x = 0;
			j = 0;
			for(int k=0;k<data.Length;k++)
			{
				x = (x + 1) & 255;
				j = (j + s[x]) & 255;
				byte t = s[x]; s[x] = s[j]; s[j] = t;
				result[k] = (byte)(data[k] ^ s[(s[x] + s[j]) & 255]);
			}
			return result;
		}
	}
}
