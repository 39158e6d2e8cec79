// Stand-in for the Google Play sign-in and leaderboard service: never signed in on this machine.
public class GooglePlayController
{
	private static GooglePlayController g_instance = null;
	public static GooglePlayController Instance()
	{
		if (g_instance == null)
		{
			g_instance = new GooglePlayController();
		}
		return g_instance;
	}

	// Signed in, the higher of these points and the leaderboard's would come back; not signed in,
	// there is no leaderboard score, so the points come back unchanged.
	public long SyncHighScore(long points)
	{
		return points;
	}
}
