// Stand-in for the device's native plugin: its facts (pad or phone) and its shader cache.
public static class Device
{
	// The kind of device this machine plays as: a phone unless set.
	public static bool g_isPad = false;

	// Nothing to clear: no GPU, so no compiled shaders are cached on this machine.
	public static void ClearShaderCache()
	{
	}

	public static bool IsPad()
	{
		return g_isPad;
	}

	public static bool IsPhone()
	{
		return !g_isPad;
	}
}
