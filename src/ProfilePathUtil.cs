using System.Collections.Generic;

/// <summary>
/// The object path shared by SaveProfileUtil and LoadProfileUtil: PushPath/PopPath build "Root/Child/",
/// which prefixes every key, so two objects may use the same key.
/// </summary>
public abstract class ProfilePathUtil
{
	private Stack<string> m_paths = new Stack<string>();

	public void PushPath(string name)
	{
		m_paths.Push(GetPathKey(name) + "/");
	}

	public void PopPath()
	{
		m_paths.Pop();
	}

	protected string GetPathKey(string key)
	{
		return m_paths.Count > 0 ? m_paths.Peek() + key : key;
	}
}
