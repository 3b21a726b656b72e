/*
 * Keeps one object alive across scene loads that pauses and resumes time on the Menu button
 * outside the scene named Manu. It shows the cursor while paused and locks it while running.
 */
using UnityEngine;

public class MenuPopup : MonoBehaviour {

	public static GameObject obj;

	void Start () {
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
		// The first instance claims the static slot, and later copies from reloaded scenes destroy
		// themselves.
		if (!obj)
			obj = this.gameObject;
		else if (obj != this.gameObject)
			Destroy (this.gameObject);
	}

	void Awake () {
		DontDestroyOnLoad (this.gameObject);
	}
	
	void Update () {
		if (Input.GetButtonDown ("Menu") && Application.loadedLevelName != "Manu") {
			if (Time.timeScale == 1f)
				Time.timeScale = 0f;
			else {
				Time.timeScale = 1f;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
			}
		}

		if (Application.loadedLevelName != "Manu") {
			if (Time.timeScale == 1f) {
				Cursor.lockState = CursorLockMode.Locked;
				Cursor.visible = false;
			} else {
				Cursor.lockState = CursorLockMode.None;
				Cursor.visible = true;
			}
		}
	}
}
