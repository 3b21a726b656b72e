// Stands in for the Unity engine: animation, sound and art. There is no sound device or renderer
// here, so clips, textures, skins and materials are named blank placeholders.
using System.Collections.Generic;

namespace UnityEngine {

public class Animator : Behaviour {

	Dictionary<string, int> ints = new Dictionary<string, int>();

	public void SetInteger(string name, int value) { ints[name] = value; }
	public int GetInteger(string name) { int v; ints.TryGetValue(name, out v); return v; }
}

public class AudioSource : Behaviour {

	public float pitch = 1;
	public float volume = 1;
	// What this source was asked to play, for the host to read.
	public List<AudioClip> played { get; } = new List<AudioClip>();

	public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
}

public class AudioClip : Object {
	public AudioClip(string name) { this.name = name; }
}

public class Texture : Object {
	public Texture(string name) { this.name = name; }
}

public class Texture2D : Texture {
	public Texture2D(string name) : base(name) { }
}

public class RenderTexture : Texture {
	public RenderTexture(string name) : base(name) { }
}

public class GUISkin : Object {
	public GUISkin(string name) { this.name = name; }
}

public class Material : Object {
	public Texture mainTexture;
}

public class Renderer : Component {
	public Material material = new Material();
}
}
