using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game from scene 0 as the example program does, with the scripts' shared values back
/// at their first state, and steps it.
/// </summary>
public abstract class Game {

	protected Game()
	{
		GasCounter.counter = 0;
		MouseLook.speedx = MouseLook.speedy = 10;
		CamerSettings.setting = 0;
		Music.volume = Music.volumeSet = 1;
		typeof(Kong).GetField("USER_NAME", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, "Guest");
		Random.seed = 1;
		Scenes.Register();
		Engine.Start();
	}

	protected static void Run(int frames, params string[] keys)
	{
		Input.keys = keys;
		for (int i = 0; i < frames; i++)
		{
			Engine.Step();
		}
	}

	// Steps until done holds, at most the given frames; the frames stepped.
	protected static int FramesUntil(System.Func<bool> done, int most)
	{
		int frames = 0;
		while (!done() && frames < most)
		{
			Run(1);
			frames++;
		}
		return frames;
	}

	protected static void Click(string text)
	{
		GUI.clicks.Add(text);
		Run(1);
	}

	protected static void Play()
	{
		Run(151);
		Click("PLAY");
		Run(1);
	}

	// Inside the fence, where no nest can see the player.
	protected static readonly Vector3 Hidden = new Vector3(25, 0, 6);

	protected static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
	protected static GameObject Cam { get { return GameObject.FindGameObjectWithTag("MainCamera"); } }

	protected static bool Logged(string line) { return Debug.log.Contains(line); }
	protected static bool Shows(string line) { return GUI.lines.Contains(line); }
	protected static T One<T>() where T : Object { return Object.FindObjectsOfType<T>().Single(); }
}
