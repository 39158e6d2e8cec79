using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts saved profiles with AES (CBC mode, the game's own key). The string form is Base64 of the
/// IV followed by the cipher text.
/// </summary>
public class Encryption
{
	private static readonly byte[] g_key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("saved profile key"));

	private static Encryption g_instance = null;
	public static Encryption Instance()
	{
		if (g_instance == null)
		{
			g_instance = new Encryption();
		}
		return g_instance;
	}

	public string EncryptToString(byte[] bytes)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = g_key;
			aes.GenerateIV();
			byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length);
			byte[] data = new byte[aes.IV.Length + cipher.Length];
			aes.IV.CopyTo(data, 0);
			cipher.CopyTo(data, aes.IV.Length);
			return Convert.ToBase64String(data);
		}
	}

	public byte[] DecryptToBytes(string text)
	{
		byte[] data = Convert.FromBase64String(text);
		using (Aes aes = Aes.Create())
		{
			aes.Key = g_key;
			byte[] iv = new byte[aes.BlockSize / 8];
			Array.Copy(data, iv, iv.Length);
			aes.IV = iv;
			return aes.CreateDecryptor().TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
		}
	}
}
