// Stands in for the Unity engine: time, scenes, input, the immediate GUI, the web page and the frame
// loop. Engine is the host's side: it lists the scenes and steps frames of 0.02 s.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public static class Time {

	public static float timeScale = 1;
	public static float fixedDeltaTime = 0.02f;
	// Frames last 1/captureFramerate s of game time, 0.02 s when it is 0; in a fixed step, the step.
	public static int captureFramerate;
	internal static bool inFixedStep;
	public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : (captureFramerate > 0 ? 1f / captureFramerate : 0.02f) * timeScale; } }
}

public static class Application {

	public static int loadedLevel = -1;
	public static string loadedLevelName = string.Empty;
	internal static string pending;

	public static void LoadLevel(string name) { pending = name; }

	// A stand-in of the portal page: it records each call in the host's output and answers none.
	public static void ExternalEval(string script) { Debug.Log("page: eval " + script); }
	public static void ExternalCall(string functionName, params object[] args) { Debug.Log("page: " + functionName + "(" + string.Join(", ", args) + ")"); }
}

public static class Debug {

	public static List<string> log = new List<string>();

	public static void Log(object message) { log.Add(message.ToString()); }
}

// Keys: w s a d space ctrl e p left right up down.
public static class Input {

	static HashSet<string> held = new HashSet<string>(), last = new HashSet<string>();

	// What the host holds from now on; a button set here is pressed anew.
	public static IEnumerable<string> keys { set { held = new HashSet<string>(value); last.Clear(); } }

	static float Key(string k) { return held.Contains(k) ? 1 : 0; }
	internal static void EndFrame() { last = new HashSet<string>(held); }

	public static float GetAxis(string axisName)
	{
		switch (axisName)
		{
		case "Vertical": return Key("w") - Key("s");
		case "Horizontal": return Key("d") - Key("a");
		case "Mouse X": return Key("right") - Key("left");
		case "Mouse Y": return Key("up") - Key("down");
		}
		return 0;
	}

	static string Button(string name)
	{
		return name == "Jump" ? "space" : name == "Crouch" ? "ctrl" : name == "Use" ? "e" : name == "Menu" ? "p" : name;
	}

	public static bool GetButton(string buttonName) { return held.Contains(Button(buttonName)); }
	public static bool GetButtonDown(string buttonName) { return GetButton(buttonName) && !last.Contains(Button(buttonName)); }
}

// Each call adds a line to what the frame drew; the host clicks buttons and moves sliders. As in
// the engine, each click is an event of its own with its own OnGUI pass.
public static class GUI {

	public static GUISkin skin;
	public static List<string> lines = new List<string>();
	public static List<string> clicks = new List<string>();
	public static Dictionary<int, float> slides = new Dictionary<int, float>();
	internal static int sliders;
	internal static string click;

	static string Name(Texture t) { return "<" + (t != null ? t.name : "none") + ">"; }

	public static bool Button(Rect position, string text) { lines.Add("[" + text + "]"); return text == click; }
	public static void Label(Rect position, string text) { lines.Add(text); }
	public static void Label(Rect position, Texture image) { lines.Add(Name(image)); }
	public static void Box(Rect position, string text) { lines.Add(("box " + text).Trim()); }
	public static void DrawTexture(Rect position, Texture image) { lines.Add(Name(image)); }

	public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
	{
		float given;
		if (slides.TryGetValue(++sliders, out given))
		{
			value = Mathf.Clamp(given, leftValue, rightValue);
		}
		lines.Add("slider " + sliders + ": " + value);
		return value;
	}
}

// As in the engine, the size may not be read while a script is being constructed.
public static class Screen {

	internal static bool constructing;
	public static int width { get { return Size("width", 1024); } }
	public static int height { get { return Size("height", 768); } }

	static int Size(string name, int value)
	{
		if (constructing)
		{
			throw new InvalidOperationException("get_" + name + " is not allowed to be called from a MonoBehaviour constructor (or instance field initializer), call it in Awake or Start instead.");
		}
		return value;
	}
}

public enum CursorLockMode { None, Locked }

public static class Cursor {

	public static CursorLockMode lockState;
	public static bool visible = true;
}

public static class QualitySettings {

	internal static int level = 3;

	public static int GetQualityLevel() { return level; }
	public static void SetQualityLevel(int index) { level = (int)Mathf.Clamp(index, 0, 5); }
}

public class WaitForSeconds {

	internal float seconds;

	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class WaitForFixedUpdate {
}

public static class Engine {

	// Build order: each scene's name and the code that lays it out.
	public static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
	internal static double clock, fixedClock;
	internal static int frame, fixedSteps;

	// Clears everything but the scene list, and loads the first scene.
	public static void Start()
	{
		objects.ForEach(g => g.destroyed = true);
		objects.Clear();
		destroys.Clear();
		clock = fixedClock = frame = fixedSteps = 0;
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;
		Time.captureFramerate = 0;
		Debug.log.Clear();
		Input.keys = new string[0];
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
		QualitySettings.level = 3;
		Load(scenes[0].Key);
	}

	internal static IEnumerable<T> All<T>()
	{
		return objects.ToArray().SelectMany(g => g.components.ToArray()).OfType<T>();
	}

	// Components not destroyed, on active objects.
	static IEnumerable<T> Live<T>() where T : Component
	{
		return All<T>().Where(c => !c.destroyed && c.gameObject.activeInHierarchy);
	}

	// One frame: the fixed steps that the clock has reached (none while time stands still), Update,
	// coroutines, OnGUI, due destroys, then a pending scene load.
	public static void Step()
	{
		frame++;
		clock += Time.deltaTime;
		foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.awoken))
		{
			b.awoken = true;
			b.Call("Awake");
		}
		foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.enabled && !b.started))
		{
			b.started = true;
			b.Call("Start");
		}
		for (; Time.timeScale != 0 && fixedClock + Time.fixedDeltaTime <= clock + 1e-6; fixedClock += Time.fixedDeltaTime)
		{
			Time.inFixedStep = true;
			Each<MonoBehaviour>(b => b.Call("FixedUpdate"));
			Each<Rigidbody>(r => r.Step());
			fixedSteps++;
			Time.inFixedStep = false;
		}
		Each<MonoBehaviour>(b => b.Call("Update"));
		Each<NavMeshAgent>(a => a.Step());
		foreach (MonoBehaviour b in All<MonoBehaviour>())
		{
			foreach (Coroutine c in b.routines.ToArray())
			{
				if (c.Ready && !b.destroyed)
				{
					c.Advance();
				}
			}
			b.routines.RemoveAll(c => c.done);
		}
		GUI.lines.Clear();
		foreach (string click in GUI.clicks.DefaultIfEmpty())
		{
			GUI.click = click;
			GUI.sliders = 0;
			Each<MonoBehaviour>(b => b.Call("OnGUI"));
		}
		GUI.clicks.Clear();
		GUI.slides.Clear();
		foreach (KeyValuePair<Object, double> d in destroys.ToArray())
		{
			if (d.Value <= clock + 1e-6)
			{
				destroys.Remove(d);
				Remove(d.Key);
			}
		}
		Input.EndFrame();
		if (Application.pending != null)
		{
			Load(Application.pending);
		}
	}

	static void Each<T>(Action<T> act) where T : Component
	{
		foreach (T c in Live<T>())
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.enabled && b.started)
			{
				act(c);
			}
		}
	}

	static void Remove(Object obj)
	{
		GameObject g = obj as GameObject;
		if (obj.destroyed)
		{
			return;
		}
		obj.destroyed = true;
		if (ReferenceEquals(g, null))
		{
			((Component)obj).gameObject.components.Remove((Component)obj);
			return;
		}
		foreach (Transform child in g.transform.children.ToArray())
		{
			Remove(child.gameObject);
		}
		g.components.ForEach(c => c.destroyed = true);
		if (g.transform.p != null)
		{
			g.transform.p.children.Remove(g.transform);
		}
		objects.Remove(g);
	}

	// Destroys what is not kept, lays out the scene and tells every behaviour.
	static void Load(string name)
	{
		Application.pending = null;
		foreach (GameObject g in objects.ToArray())
		{
			if (g.transform.p == null && !g.kept)
			{
				Remove(g);
			}
		}
		Application.loadedLevel = scenes.FindIndex(s => s.Key == name);
		Application.loadedLevelName = name;
		scenes[Application.loadedLevel].Value();
		foreach (MonoBehaviour b in Live<MonoBehaviour>())
		{
			b.Call("OnLevelWasLoaded", Application.loadedLevel);
		}
	}
}
}
