public static class BuildSettings
{
	/// <summary>
	/// This build shows its text through Localization (it starts in Chinese).
	/// </summary>
	public static bool UseLocalisedStrings()
	{
		return true;
	}

	/// <summary>
	/// True for a Release build of the scripts, false for a Debug one.
	/// </summary>
	public static bool IsRelease()
	{
#if DEBUG
		return false;
#else
		return true;
#endif
	}
}
