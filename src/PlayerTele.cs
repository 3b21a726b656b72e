/*
 * At start, moves the car to a random spawn and the player to the door, then destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerTele : MonoBehaviour {

	public GameObject player;
	public GameObject car;
	public GameObject door;
	public List<GameObject> spawns = new List<GameObject>();
	private int which;

	void Start ()
	{
		// The integer Range excludes its max, so any index of spawns can be picked.
		which = Random.Range(0, spawns.Count);
		
		car.transform.position = spawns [which].transform.position;
		car.transform.rotation = spawns [which].transform.rotation;
		player.transform.position = door.transform.position;
		player.transform.rotation = door.transform.rotation;
		Destroy (this.gameObject);
	}
	
	void Update () {
	
	}
}
