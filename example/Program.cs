using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part of the game: it builds the scenes the flow loads, starts the boot scene and runs
/// frames at 30 a second until the game quits or the frame limit (--frames N, default 9000). Each
/// line on standard input is the player's input for the next frame:
///   key Escape                          the key is pressed
///   click TitleScreen15/TitleScreen OnStartClicked   a button message sent to the object at that path
///   wait 60                             let 60 frames pass first
/// </summary>
static class Program
{
	static int Main(string[] args)
	{
		int frameLimit = args.Length == 2 && args[0] == "--frames" ? int.Parse(args[1]) : 9000;
		Host.Reset(Path.Combine(Path.GetTempPath(), "game-example-data"));
		Scenes.Register();
		SceneManager.LoadScene("Boot");

		BlockingCollection<string> input = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				input.Add(line);
			}
		});
		reader.IsBackground = true;
		reader.Start();

		int waitFrames = 0;
		for (int frame = 0; frame < frameLimit && !Host.HasQuit; frame++)
		{
			string line;
			if (waitFrames > 0)
			{
				waitFrames--;
			}
			else if (input.TryTake(out line))
			{
				waitFrames = Apply(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			Host.RunFrame(1f / 30f);
			Thread.Sleep(33);
		}
		Console.WriteLine(Host.HasQuit ? "The game quit." : "Frame limit reached.");
		return 0;
	}

	/// <summary>Applies one line of input; returns the frames to wait before the next line.</summary>
	static int Apply(string[] words)
	{
		KeyCode key;
		int frames;
		if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out key))
		{
			Host.PressKey(key);
		}
		else if (words.Length >= 3 && words[0] == "click")
		{
			// A name in the path may hold spaces, e.g. a roster row's "Soldier 1".
			string path = string.Join(" ", words, 1, words.Length - 2);
			GameObject target = Find(path);
			if (target == null)
			{
				Console.WriteLine("No active object at " + path);
			}
			else
			{
				// As the UI library's button does: the message goes to the button's target object.
				target.SendMessage(words[words.Length - 1], null, SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out frames))
		{
			return frames;
		}
		else if (words.Length > 0)
		{
			Console.WriteLine("Type: key <KeyCode> | click <object path> <message> | wait <frames>");
		}
		return 0;
	}

	/// <summary>The active object at a path of names from a root, e.g. "Frontend/Dialogs/YesNo".</summary>
	public static GameObject Find(string path)
	{
		string[] names = path.Split('/');
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
		{
			if (t.parent == null && t.name == names[0])
			{
				Transform found = t;
				for (int i = 1; i < names.Length && found != null; i++)
				{
					found = found.Find(names[i]);
				}
				if (found != null && found.gameObject.activeInHierarchy)
				{
					return found.gameObject;
				}
			}
		}
		return null;
	}
}
