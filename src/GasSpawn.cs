/*
 * Places eight gas cans. It gathers every Can-tagged marker, then every 0.2 seconds picks a random
 * marker. If that marker still exists, it spawns a can at the marker's position and rotation and
 * destroys the marker, repeating until eight are placed. Picking an already destroyed marker costs
 * a turn but not a can.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GasSpawn : MonoBehaviour {

	public GameObject can;
	private int cansLeft = 8;
	public List<GameObject> locations = new List<GameObject>();

	// Use this for initialization
	void Start () 
	{
		foreach(GameObject g in GameObject.FindGameObjectsWithTag("Can"))
		{
			locations.Add(g);
		}
		StartCoroutine(CanCrap());
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	IEnumerator CanCrap()
	{
		yield return new WaitForSeconds(0.2f);
		int r = Random.Range(0,locations.Count);
		if(locations[r] != null)
		{
			Instantiate(can, locations[r].transform.position, locations[r].transform.rotation);
			cansLeft -= 1;
			Destroy(locations[r].gameObject);
		}
		if(cansLeft>0)
		{
			StartCoroutine(CanCrap());
		}
	}
}
