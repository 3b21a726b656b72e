/*
 * Casts a short ray from the camera each frame to find a Useable object and triggers its Action on
 * the Use button. It also draws the overlay, the crosshair and the object's prompt.
 */
using UnityEngine;
using System.Collections.Generic;

public class Use : MonoBehaviour {

	public Texture2D crosshair;
	public RenderTexture tex;
	public bool on;
	public List<Texture> texts = new List<Texture>();
	private int which;
	public LayerMask mask;
	public GUISkin skin;
	private RaycastHit useHit;

	void Start ()
	{
		// The random texture chosen here is drawn full-screen once the object has no parent.
		which = Random.Range (0, texts.Count);
	}

	void Update ()
	{
		Ray use = new Ray(transform.position + transform.forward*0.1f, transform.forward);
		// The hit is stored each frame, so OnGUI shows the prompt for whatever is aimed at and
		// UseRay acts on that same hit.
		Physics.Raycast (use, out useHit, 1.5f, mask);

		if (Input.GetButtonDown ("Use"))
			UseRay ();
	}

	void UseRay ()
	{
		if (useHit.collider && useHit.collider.transform.GetComponent<Useable> ()) {
			useHit.collider.GetComponent<Useable>().Action();
		}
	}

	void OnGUI ()
	{
		GUI.skin = skin;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), tex);
		if (on && transform.parent != null) {
			GUI.Label(new Rect(Screen.width/2 - 40, Screen.height/2 - 40, 80, 80), crosshair);
			if(useHit.collider && useHit.collider.transform.GetComponent<Useable> ())
				GUI.Label (new Rect (Screen.width / 2 + 20, Screen.height / 2 + 20, 280, 40), useHit.collider.GetComponent<Useable>().objectName + " (Press E)");
		}

		if (transform.parent == null) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texts[which]);
		}
	}
}
