/// <summary>
/// An int kept masked in memory (XOR with a random key of its own), so a memory scanner does not find
/// the plain number. Converts to and from int; ToString gives the number.
/// </summary>
public struct SecureInt
{
	private int m_key;
	private int m_masked;

	public SecureInt(int value)
	{
		m_key = System.Random.Shared.Next();
		m_masked = value ^ m_key;
	}

	public static implicit operator SecureInt(int value)
	{
		return new SecureInt(value);
	}

	public static implicit operator int(SecureInt value)
	{
		return value.m_masked ^ value.m_key;
	}

	public override string ToString()
	{
		return ((int)this).ToString();
	}
}
