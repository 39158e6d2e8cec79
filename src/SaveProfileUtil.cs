using System.Runtime.Serialization;

/// <summary>
/// Writes values into a SerializationInfo under the current object path plus key. Secure values and
/// enums are stored as their plain number.
/// </summary>
public class SaveProfileUtil : ProfilePathUtil
{
	private SerializationInfo m_info;

	public SaveProfileUtil(SerializationInfo info)
	{
		m_info = info;
	}

	public void SerialiseValue(string key, ref bool value)
	{
		m_info.AddValue(GetPathKey(key), value);
	}

	public void SerialiseValue(string key, ref int value)
	{
		m_info.AddValue(GetPathKey(key), value);
	}

	public void SerialiseValue(string key, ref float value)
	{
		m_info.AddValue(GetPathKey(key), value);
	}

	public void SerialiseValue(string key, ref long value)
	{
		m_info.AddValue(GetPathKey(key), value);
	}

	public void SerialiseValue(string key, ref SecureInt value)
	{
		m_info.AddValue(GetPathKey(key), (int)value);
	}

	public void SerialiseValue(string key, ref SecureLong value)
	{
		m_info.AddValue(GetPathKey(key), (long)value);
	}

	public void SerialiseValue(string key, ref SecureFloat value)
	{
		m_info.AddValue(GetPathKey(key), (float)value);
	}

	public void SerialiseValue(string key, ref PlayerData15.eBoostType value)
	{
		m_info.AddValue(GetPathKey(key), (int)value);
	}
}
