/*
 * Keeps one persistent music source alive across scenes. It fades toward full volume while paused
 * or in scene index 1, and toward silence otherwise.
 */
using UnityEngine;

public class Music : MonoBehaviour {

	private AudioSource aud;
	public static GameObject obj;
	public int level;
	public static float volume = 1f;
	public static float volumeSet = 1f;

	// Use this for initialization
	void Start () {
		aud = GetComponent<AudioSource> ();
		if (!obj)
			obj = this.gameObject;
		else if (obj != this.gameObject)
			Destroy (this.gameObject);
	}

	void Awake ()
	{
		DontDestroyOnLoad (this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		// Moving 7% of the gap each frame gives a gradual fade instead of a jump.
		volume = Mathf.Lerp (volume, volumeSet, 0.07f);
		aud.volume = volume;

		if (Time.timeScale == 0 || Application.loadedLevel == 1)
			volumeSet = 1;
		else
			volumeSet = 0;
	}
}
