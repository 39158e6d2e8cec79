using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts saved profiles with AES (GCM mode, the game's own key). The string form is Base64 of
/// nonce, tag and cipher text; anything that was not made by EncryptToString fails to decrypt and throws.
/// </summary>
public class Encryption
{
	private const int NONCE_SIZE = 12;
	private const int TAG_SIZE = 16;
	private static readonly byte[] g_key = SHA256.HashData(Encoding.UTF8.GetBytes("Global Outbreak profile key"));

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
		byte[] data = new byte[NONCE_SIZE + TAG_SIZE + bytes.Length];
		RandomNumberGenerator.Fill(data.AsSpan(0, NONCE_SIZE));
		using (AesGcm aes = new AesGcm(g_key, TAG_SIZE))
		{
			aes.Encrypt(data.AsSpan(0, NONCE_SIZE), bytes, data.AsSpan(NONCE_SIZE + TAG_SIZE), data.AsSpan(NONCE_SIZE, TAG_SIZE));
		}
		return Convert.ToBase64String(data);
	}

	public byte[] DecryptToBytes(string text)
	{
		byte[] data = Convert.FromBase64String(text);
		byte[] bytes = new byte[data.Length - NONCE_SIZE - TAG_SIZE];
		using (AesGcm aes = new AesGcm(g_key, TAG_SIZE))
		{
			aes.Decrypt(data.AsSpan(0, NONCE_SIZE), data.AsSpan(NONCE_SIZE + TAG_SIZE), data.AsSpan(NONCE_SIZE, TAG_SIZE), bytes);
		}
		return bytes;
	}
}
