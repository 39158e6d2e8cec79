using System;

/// <summary>
/// A float kept masked in memory (its bits XOR a random key of its own). Converts to and from float;
/// ToString gives the number.
/// </summary>
public struct SecureFloat
{
	private int m_key;
	private int m_masked;

	public SecureFloat(float value)
	{
		m_key = System.Random.Shared.Next();
		m_masked = BitConverter.SingleToInt32Bits(value) ^ m_key;
	}

	public static implicit operator SecureFloat(float value)
	{
		return new SecureFloat(value);
	}

	public static implicit operator float(SecureFloat value)
	{
		return BitConverter.Int32BitsToSingle(value.m_masked ^ value.m_key);
	}

	public override string ToString()
	{
		return ((float)this).ToString();
	}
}
