// Stand-in for the user-feedback overlay service: only whether its overlay is shown.
public static class UserFeedback
{
	// The overlay opens from the service's own button, never from the game's code.
	public static bool g_shown = false;

	public static void Hide()
	{
		g_shown = false;
	}
}
