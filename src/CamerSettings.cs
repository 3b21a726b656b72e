/*
 * Every frame, activates one of the first three listed cameras and deactivates the other two,
 * chosen by the static setting that the menu writes from the quality level. Values outside 0–2
 * change nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class CamerSettings : MonoBehaviour {

	public List<GameObject> cameras = new List<GameObject>();


	// Use this for initialization
	void Start () 
	{

	}

	public static int setting = 0;

	// Update is called once per frame
	void Update () 
	{
		switch (setting)
		{
		case 0:
			cameras[0].SetActive(true);
			cameras[1].SetActive(false);
			cameras[2].SetActive(false);
			break;
			
		case 1:
			cameras[0].SetActive(false);
			cameras[1].SetActive(true);
			cameras[2].SetActive(false);
			break;
			
		case 2:
			cameras[0].SetActive(false);
			cameras[1].SetActive(false);
			cameras[2].SetActive(true);
			break;
		}
	}
}
