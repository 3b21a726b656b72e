using UnityEngine;

/// <summary>
/// counter is shared across scenes, and every reset sets it to 0.
/// </summary>
public class GasCounter : MonoBehaviour {

	public static int counter = 0;
	public int which = 0;
	private AudioSource aud;
	// Use this for initialization
	void Start () 
	{
		aud = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Enables this object's audio once more than which cans are collected, for example which=3
		// turns on at the 4th can.
		if(!aud.enabled)
		{
			if(counter > which)
			{
				aud.enabled = true;
			}
		}
	}
}
