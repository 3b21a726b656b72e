/*
 * Draws the render texture over the whole screen on every GUI pass.
 */
using UnityEngine;

public class ScreenGUI : MonoBehaviour {

	public RenderTexture tex;

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	void OnGUI ()
	{
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), tex);
	}
}
