/*
 * Encrypts and decrypts strings through RC4Engine under one fixed key written into both methods.
 * Text from Encrypt_Click comes back through Decrypt_Click only while both keys stay equal.
 */
using System.Windows.Forms;

using ZalbeTra.Utilities;


namespace ZalbeTra.Utilities
{
/// <summary>
/// This class provides functionality to encrypt and decrypt text
/// </summary>
public class DecryptText
{
	public DecryptText()
	{

	}

	public static string Encrypt_Click(string text)
	{
		RC4Engine m_eRC4 = new RC4Engine();
		m_eRC4.EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
		m_eRC4.InClearText = text;
		m_eRC4.Encrypt();
		// Keeps the last ciphertext in a static field shared by all callers.
		m_sCrypSave = m_eRC4.CryptedText;
		return m_sCrypSave;
	}

	public static string Decrypt_Click(string text)
	{
		RC4Engine m_eRC4 = new RC4Engine();
		m_eRC4.EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
		m_eRC4.CryptedText = text;
		m_eRC4.Decrypt();
		return m_eRC4.InClearText;
	}

	private static string m_sCrypSave = "";
   
}

}
