using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with an empty engine and a data folder of its own.</summary>
static class World
{
	public static void Reset()
	{
		Host.Reset(Directory.CreateTempSubdirectory("game-test").FullName);
	}

	/// <summary>The example's game from its boot to the front end of a new game.</summary>
	public static void NewGame()
	{
		Reset();
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene("Boot");
		RunFrames(10);
		Program.Find("TitleScreen15/TitleScreen").SendMessage("OnStartClicked");
		RunFrames(80);
	}

	public static void RunFrames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Host.RunFrame();
		}
	}
}
