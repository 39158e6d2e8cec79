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

	/// <summary>The example's game booted, in a new data folder or, as a next run, in the given one.</summary>
	public static void Boot(string folder = null)
	{
		if (folder == null)
		{
			Reset();
		}
		else
		{
			Host.Reset(folder);
		}
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene("Boot");
		RunFrames(10);
	}

	/// <summary>The example's game from its boot to the front end of a new game.</summary>
	public static void NewGame()
	{
		Boot();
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
