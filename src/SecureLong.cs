/// <summary>
/// A long kept masked in memory (XOR with a random key of its own). Converts to and from long (and
/// from int); ToString gives the number.
/// </summary>
public struct SecureLong
{
	private long m_key;
	private long m_masked;

	public SecureLong(long value)
	{
		m_key = System.Random.Shared.NextInt64();
		m_masked = value ^ m_key;
	}

	public static implicit operator SecureLong(long value)
	{
		return new SecureLong(value);
	}

	public static implicit operator long(SecureLong value)
	{
		return value.m_masked ^ value.m_key;
	}

	public override string ToString()
	{
		return ((long)this).ToString();
	}
}
