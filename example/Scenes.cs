using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out the game's scenes in code from the scripts' own classes, in build order. These layouts
/// stand in for the scene files, which are not written; art is a named placeholder.
/// </summary>
public static class Scenes {

	public static void Register()
	{
		Engine.scenes.Clear();
		Add("Logo", Logo);
		Add("Manu", Manu);
		Add("Start", Start);
		Add("Win", Win);
	}

	static void Add(string name, Action layout)
	{
		Engine.scenes.Add(new KeyValuePair<string, Action>(name, layout));
	}

	static GameObject Make(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.position = new Vector3(x, y, z);
		if (parent != null)
		{
			g.transform.parent = parent.transform;
		}
		return g;
	}

	static void Logo()
	{
		Make("Logo", 0, 0, 0).AddComponent<LogoScreen>();
		Menu menu = Make("Menu", 0, 0, 0).AddComponent<Menu>();
		menu.logo = new Texture("logo");
		menu.skin = new GUISkin("skin");
		Make("Kong", 0, 0, 0, null, "Finish").AddComponent<Kong>();
	}

	static void Manu()
	{
		GameObject music = Make("Music", 0, 0, 0);
		music.AddComponent<AudioSource>();
		music.AddComponent<Music>();
		Make("MenuPopup", 0, 0, 0).AddComponent<MenuPopup>();
	}

	static void Start()
	{
	}

	static void Win()
	{
	}
}
