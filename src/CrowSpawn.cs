/*
 * Tops up the crow population every 2 seconds. It subtracts the existing Crow-tagged objects from
 * maxcount. For each missing slot, it casts a ray down from height 50 at a random point within
 * maxrange and spawns a crow just above the hit if that point is over 20 units from the player
 * camera. Every attempt uses up a slot whether or not a crow spawns.
 */
using UnityEngine;
using System.Collections;

public class CrowSpawn : MonoBehaviour {

	public GameObject objs;
	private int count;
	public int maxcount = 20;
	public float maxrange = 50;
	public LayerMask mask;
	private GameObject player;
	// Use this for initialization
	void Start () 
	{
		if(GameObject.FindGameObjectWithTag("MainCamera"))
		{
			player = GameObject.FindGameObjectWithTag("MainCamera");
		}
		StartCoroutine(CrowCount());
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Removes the spawner once its height exceeds 40.
		if(transform.position.y>40)
		{
			Destroy(this.gameObject);
		}
	}

	IEnumerator CrowCount()
	{
		count = maxcount;
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("Crow")) 
		{
			count -= 1;
		}
		while (count>0)
		{
			// maxrange 50 gives x and z anywhere in -50..50.
			Vector3 origin = new Vector3(RandomNum(), 50, RandomNum());
			Ray ray = new Ray(origin, -Vector3.up);
			RaycastHit hit = new RaycastHit();
			Physics.Raycast(ray, out hit, 55, mask);
			if(player && Vector3.Distance(hit.point, player.transform.position) > 20)
			{
				Instantiate(objs, hit.point+(Vector3.up*0.3f), Quaternion.identity);
				count -= 1;
			}
			else 
			{
				count -= 1;
			}
		}
		yield return new WaitForSeconds(2);
		StartCoroutine(CrowCount());
	}

	float RandomNum()
	{
		return Random.Range(-maxrange, maxrange);
	}
}
