using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: loads scene 0, then reads typed lines until input ends. A line holds the
/// keys named in it for a number of frames (default 1); "click TEXT" clicks a button and "slide K
/// VALUE" moves the K-th slider, both in the next frame.
/// </summary>
public static class Program {

	public static void Main()
	{
		Scenes.Register();
		Engine.Start();
		int logged = 0;
		string scene = null, gui = null, camera = null;
		string line = string.Empty;
		do
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int frames = 1, n;
			if (words.Length > 0 && words[0] == "click")
			{
				GUI.clicks.Add(line.Substring(6).Trim());
				continue;
			}
			if (words.Length == 3 && words[0] == "slide")
			{
				GUI.slides[int.Parse(words[1])] = float.Parse(words[2]);
				continue;
			}
			Input.keys = words.Where(w => !int.TryParse(w, out n));
			foreach (string w in words.Where(w => int.TryParse(w, out n)))
			{
				frames = int.Parse(w);
			}
			for (int i = 0; i < frames && line.Length > 0; i++)
			{
				Engine.Step();
			}
			for (; logged < Debug.log.Count; logged++)
			{
				Console.WriteLine(Debug.log[logged]);
			}
			GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
			Show(ref scene, Application.loadedLevelName, "scene: ");
			Show(ref gui, string.Join("\n", GUI.lines.Select(l => "  | " + l.Replace("\n", "\n  | "))), "screen:\n");
			Show(ref camera, cam ? cam.transform.position + " facing " + cam.transform.eulerAngles : "none", "camera: ");
		}
		while ((line = Console.ReadLine()) != null);
	}

	static void Show(ref string shown, string now, string label)
	{
		if (now != shown)
		{
			shown = now;
			Console.WriteLine(label + now);
		}
	}
}
