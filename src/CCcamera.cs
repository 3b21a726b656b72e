/*
 * Cycles a screen through camera feeds. Each use advances the index, shows the matching render
 * texture, and leaves only the matching camera object active.
 */
using UnityEngine;
using System.Collections.Generic;

public class CCcamera : Useable {

	public int which;
	public List<RenderTexture> image = new List<RenderTexture>();
	public List<GameObject> cams = new List<GameObject>();

	// Use this for initialization
	void Start () 
	{
		foreach (GameObject g in cams) 
		{
			if(cams[which] != g)
			{
				g.gameObject.SetActive(false);
			}
			else 
			{
				g.gameObject.SetActive(true);
			}
		}
	}

	public override void Action ()
	{
		which += 1;
		// Wraps past the last image back to 0. With three images, which steps 0, 1, 2, 0.
		if(which > image.Count-1)
		{
			which = 0;
		}
		this.gameObject.GetComponent<Renderer>().material.mainTexture = image[which];
		foreach (GameObject g in cams) 
		{
			if(cams[which] != g)
			{
				g.gameObject.SetActive(false);
			}
			else 
			{
				g.gameObject.SetActive(true);
			}
		}
	}
}
