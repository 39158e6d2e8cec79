// Stand-in for the UI library's (NGUI) input camera: whether UI input is blocked.
public static class UICamera
{
	// True while the game blocks the player's clicks (e.g. the loading screen).
	public static bool ignoreInput = false;
}
