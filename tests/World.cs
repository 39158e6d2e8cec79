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

	public static void RunFrames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Host.RunFrame();
		}
	}
}
