using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// Reads values saved by SaveProfileUtil back into the refs, under the same object path plus key.
/// A key that is not in the save leaves the value as it was.
/// </summary>
public class LoadProfileUtil : ProfilePathUtil
{
	private Dictionary<string, object> m_values = new Dictionary<string, object>();

	public LoadProfileUtil(SerializationInfo info)
	{
		foreach (SerializationEntry entry in info)
		{
			m_values[entry.Name] = entry.Value;
		}
	}

	/// <summary>
	/// The saved value of key, or current when the save does not hold it.
	/// </summary>
	private object Get(string key, object current)
	{
		object saved;
		return m_values.TryGetValue(GetPathKey(key), out saved) ? saved : current;
	}

	public void SerialiseValue(string key, ref bool value)
	{
		value = Convert.ToBoolean(Get(key, value));
	}

	public void SerialiseValue(string key, ref int value)
	{
		value = Convert.ToInt32(Get(key, value));
	}

	public void SerialiseValue(string key, ref float value)
	{
		value = Convert.ToSingle(Get(key, value));
	}

	public void SerialiseValue(string key, ref long value)
	{
		value = Convert.ToInt64(Get(key, value));
	}

	public void SerialiseValue(string key, ref SecureInt value)
	{
		value = Convert.ToInt32(Get(key, (int)value));
	}

	public void SerialiseValue(string key, ref SecureLong value)
	{
		value = Convert.ToInt64(Get(key, (long)value));
	}

	public void SerialiseValue(string key, ref SecureFloat value)
	{
		value = Convert.ToSingle(Get(key, (float)value));
	}

	public void SerialiseValue(string key, ref PlayerData15.eBoostType value)
	{
		value = (PlayerData15.eBoostType)Convert.ToInt32(Get(key, (int)value));
	}
}
