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
		if (parent != null)
		{
			g.transform.parent = parent.transform;
		}
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Block(string name, float x, float y, float z, float sx, float sy, float sz)
	{
		GameObject g = Make(name, x, y, z);
		g.AddComponent<Collider>().size = new Vector3(sx, sy, sz);
		return g;
	}

	static GameObject Effect(string name, float timer)
	{
		GameObject g = Make(name, 0, 0, 0);
		g.AddComponent<Destroy>().timer = timer;
		g.SetActive(false);
		return g;
	}

	static void Door(string name, float x, float z, float sx, float sz, bool lockable)
	{
		GameObject g = Block(name, x, 1, z, sx, 2, sz);
		g.AddComponent<AudioSource>();
		g.AddComponent<NavMeshObstacle>();
		Door door = g.AddComponent<Door>();
		door.objectName = name;
		door.speed = 300;
		door.lockable = lockable;
		door.creak = new AudioClip("creak");
		door.creak1 = new AudioClip("creak shut");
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

	// The player starts at the door, at the origin facing +Z, on ground that ends in a 12 m drop at
	// x = -12. Can points stand at eye height every 2 m to the right, the car's spawns to the left.
	// The sniper's nests lie 12 m ahead beyond a fence from x = 4 to 30, a door between two of them.
	// Crows land within 30 m of the origin, more than 20 m from the player. Player and camera are on
	// layer 8, the sniper on 9, crows on 11; ground, walls and what can be used on 0.
	static void Start()
	{
		GameObject can = Block("Gas Can", 0, 0, 0, 0.3f, 0.5f, 0.3f);
		can.SetActive(false);
		GasCan gas = can.AddComponent<GasCan>();
		gas.objectName = "Gas Can";
		gas.pk = new AudioClip("pick up");
		Make("Gas spawn", 0, 0, 0).AddComponent<GasSpawn>().can = can;
		for (int i = 1; i <= 10; i++)
		{
			Make("Can point", i * 2, 1.3f, 1.2f, null, "Can");
		}
		for (int i = 0; i < 8; i++)
		{
			GameObject layer = Make("Music layer " + i, 0, 0, 0);
			layer.AddComponent<AudioSource>().enabled = false;
			layer.AddComponent<GasCounter>().which = i;
		}
		GameObject car = Block("Car", 0, 0, 0, 2, 1.6f, 3);
		car.GetComponent<Collider>().center = new Vector3(0, 0.8f, 0);
		car.AddComponent<Car>();
		PlayerTele tele = Make("Player tele", 0, 0, 0).AddComponent<PlayerTele>();
		tele.car = car;
		tele.door = Make("Door", 0, 0.1f, 0);
		tele.spawns.Add(Make("Car spawn", -6, 0, 2.5f));
		tele.spawns.Add(Make("Car spawn", -9, 0, 2.5f));
		Block("Ground", 9, -0.5f, 10, 42, 1, 60);
		Block("Pit", -26, -12.5f, 10, 28, 1, 60);
		Block("Low ceiling", 0, 1.3f, -3, 2, 0.2f, 2);
		tele.player = Player();
		GameObject ambience = Make("Ambience", 0, 0, 0);
		ambience.AddComponent<AudioSource>();
		ambience.AddComponent<AmbiSound>();
		Make("Screen", 0, 0, 0).AddComponent<ScreenGUI>().tex = new RenderTexture("grain");
		Make("Fan", 0, 4, 5).AddComponent<Rotater>();
		Block("Fence", 17, 1.5f, 6, 26, 3, 1);
		foreach (float x in new[] { 0f, 10f, -8f })
		{
			Make("Nest", x, 0, 12, null, "Nest");
		}
		Door("Shed door", -1.8f, 1.5f, 1, 0.2f, false);
		Door("Yard door", 5, 12, 0.2f, 1.2f, false);
		Door("Cellar door", 3, -4, 1, 0.2f, true);
		Make("Sniper spawn", 0, 0, 20).AddComponent<SpawnSniper>().snipes = Hunter();
		Flock();
		GameObject monitor = Block("Monitor", -3, 1.3f, 1.2f, 1, 1, 0.2f);
		monitor.AddComponent<Renderer>();
		CCcamera feeds = monitor.AddComponent<CCcamera>();
		feeds.objectName = "Monitor";
		for (int i = 1; i <= 3; i++)
		{
			feeds.image.Add(new RenderTexture("feed " + i));
			feeds.cams.Add(Make("Feed camera " + i, i * 10, 5, 30));
		}
	}

	// The player, away from the door until PlayerTele brings it there, with its camera as child 0.
	static GameObject Player()
	{
		GameObject player = Make("Player", 0, 20, -20, null, "Player");
		player.layer = 8;
		CharacterController body = player.AddComponent<CharacterController>();
		body.height = 1.55f;
		body.radius = 0.3f;
		body.center = new Vector3(0, 0.775f, 0);
		player.AddComponent<PlayerMove>().step = new AudioClip("step");
		player.AddComponent<MouseLook>().toggleDir = false;
		player.AddComponent<AudioSource>();
		GameObject cam = Make("Camera", 0, 1.3f, 0, player, "MainCamera");
		cam.layer = 8;
		player.AddComponent<Die>().cam = cam;
		Make("Body", 0, 0.8f, 0, player);
		cam.AddComponent<MouseLook>();
		Use use = cam.AddComponent<Use>();
		use.crosshair = new Texture2D("crosshair");
		use.tex = new RenderTexture("view");
		use.texts.Add(new Texture("dead"));
		use.texts.Add(new Texture("dead again"));
		use.skin = new GUISkin("skin");
		use.mask = 1;
		use.on = true;
		cam.AddComponent<DeadSwitch>().enabled = false;
		cam.AddComponent<Rigidbody>().isKinematic = true;
		cam.AddComponent<Collider>().enabled = false;
		CamerSettings quality = cam.AddComponent<CamerSettings>();
		foreach (string q in new[] { "high", "medium", "low" })
		{
			quality.cameras.Add(Make("Camera " + q, 0, 0, 0, cam));
		}
		return player;
	}

	// The sniper prefab with its rifle and the rifle's effect prefabs.
	static GameObject Hunter()
	{
		GameObject sniper = Block("Sniper", 0, 0, 0, 0.6f, 1.8f, 0.6f);
		sniper.GetComponent<Collider>().center = new Vector3(0, 0.9f, 0);
		sniper.tag = "Sniper";
		sniper.layer = 9;
		sniper.SetActive(false);
		sniper.AddComponent<NavMeshAgent>().speed = 5.5f;
		sniper.AddComponent<Animator>();
		Sniper hunter = sniper.AddComponent<Sniper>();
		hunter.steper = sniper.AddComponent<AudioSource>();
		hunter.step = new AudioClip("sniper step");
		hunter.mask = 1 | 1 << 8;
		hunter.rifle = Make("Rifle", 0, 1.5f, 0.3f, sniper);
		hunter.rifle.AddComponent<AudioSource>();
		Gun gun = hunter.rifle.AddComponent<Gun>();
		gun.barrel = Make("Barrel", 0, 1.5f, 1.3f, hunter.rifle);
		gun.mask = 1 | 1 << 8;
		gun.dist = 300;
		gun.shootSound = new AudioClip("shot");
		gun.fire = Effect("Flash", 0.1f);
		gun.smoke = Effect("Smoke", 2);
		gun.dust = Effect("Dust", 5);
		gun.tracer = Make("Tracer", 0, 0, 0);
		gun.tracer.AddComponent<Tracer>();
		gun.tracer.SetActive(false);
		return sniper;
	}

	static void Flock()
	{
		GameObject crow = Block("Crow", 0, 0, 0, 0.3f, 0.3f, 0.3f);
		crow.tag = "Crow";
		crow.layer = 11;
		crow.SetActive(false);
		crow.AddComponent<AudioSource>();
		Crow bird = crow.AddComponent<Crow>();
		bird.mask = 1 | 1 << 8 | 1 << 9;
		foreach (string call in new[] { "caw", "caw caw", "cry" })
		{
			bird.kra.Add(new AudioClip(call));
		}
		Make("Crow body", 0, 0, 0, crow).AddComponent<Animator>();
		CrowSpawn flock = Make("Crow spawn", 0, 0, 0).AddComponent<CrowSpawn>();
		flock.objs = crow;
		flock.maxcount = 6;
		flock.maxrange = 30;
		flock.mask = 1;
	}

	static void Win()
	{
		Make("Escaped", 0, 0, 0).AddComponent<LogoScreen>().scenes = "Manu";
	}
}
