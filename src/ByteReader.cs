using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads lines and key/value pairs from a byte buffer.
/// </summary>

public class ByteReader
{
	byte[] mBuffer;
	int mOffset = 0;

	public ByteReader (byte[] bytes) { mBuffer = bytes; }
	public ByteReader (TextAsset asset) { mBuffer = asset.bytes; }

	/// <summary>
	/// Whether the buffer is readable.
	/// </summary>

	public bool canRead { get { return mBuffer != null && mOffset < mBuffer.Length; } }

	/// <summary>
	/// Convert a byte array to a string value.
	/// </summary>

	static string ReadLine (byte[] buffer, int start, int count)
	{
		return System.Text.Encoding.UTF8.GetString(buffer, start, count);
	}

	/// <summary>
	/// Read a single line from the buffer.
	/// </summary>

	public string ReadLine ()
	{
		int max = mBuffer.Length;

		// Skip empty characters
		while (mOffset < max && mBuffer[mOffset] < 32) ++mOffset;

		int end = mOffset;

		if (end < max)
		{
			for (; ; )
			{
				if (end < max)
				{
					int ch = mBuffer[end++];
					if (ch != '\n' && ch != '\r') continue;
				}
				else ++end;

				string line = ReadLine(mBuffer, mOffset, end - mOffset - 1);
				mOffset = end;
				return line;
			}
		}
		mOffset = max;
		return null;
	}

	/// <summary>
	/// Read a Key/Value pair.
	/// </summary>

	public Dictionary<string, string> ReadDictionary ()
	{
		var dict = new Dictionary<string, string>();
		char[] separator = new char[] { '=' };

		while (canRead)
		{
			string line = ReadLine();
			// canRead can still be true when only control bytes remain; ReadLine then returns
			// null.
			if (line == null) break;
			if (line.StartsWith("//")) continue;

			// With at most two parts, the value may contain '='. Lines with an empty key or empty
			// value give fewer than two parts and are skipped.
			string[] split = line.Split(separator, 2, System.StringSplitOptions.RemoveEmptyEntries);
			if (split.Length != 2) continue;

			string key = split[0].Trim();
			// The two-character sequence backslash-n in the file becomes a real line break.
			string val = split[1].Trim().Replace("\\n", "\n");

			// If a key appears twice, the later line wins.
			dict[key] = val;
		}
		return dict;
	}
}
