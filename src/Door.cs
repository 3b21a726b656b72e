/*
 * A hinged door swings toward a target angle each frame and toggles between open and closed when
 * used. While the tracked angle is between 5 and 85 degrees in either direction, its collider and
 * any nav obstacle are off. Using it at 2–15 units from the sniper restarts the sniper's UpdatePos
 * coroutine and sets its flags. The sniper reference is searched for every 0.5–1 second until
 * found.
 */
using UnityEngine;
using System.Collections;

public class Door : Useable {

	private bool open;
	public int neg = 1;
	public float speed = 5.0f;
	public float amt = 90;
	public AudioClip creak;
	public AudioClip creak1;
	public GameObject snipah;
	public float amt2;
	public bool lockable;

	public float angle;
	// Use this for initialization
	void Start () 
	{
		if(lockable)
		{
			// Integer range gives 0–9. Values above 1 remove this Door component, so a lockable
			// door keeps it only 2 times in 10.
			int rand = Random.Range(0,10);
			if(rand>1)
			{
				Destroy(this);
			}
		}
		StartCoroutine(SniperSearch());
	}

	void Update () 
	{
		// Rotates while angle·(-neg) is below amt2, adding -neg·speed·deltaTime to angle each
		// frame. Opening from rest sets neg to -1 and amt2 to 90, so angle climbs until it passes
		// 90; closing sets neg to 1 and amt2 to 0, so angle falls until it drops below 0.
		if(angle*-neg<amt2)
		{
			transform.Rotate(0, 0, 1 * Time.deltaTime * -neg * speed);
			angle += -neg*(Time.deltaTime*speed);
		}
		// Absolute values make the same band apply whichever way the door swings.
		if(Mathf.Abs(angle)>5 && Mathf.Abs(angle)<85)
		{
			GetComponent<Collider>().enabled = false;
			if(GetComponent<NavMeshObstacle>())
			{
				GetComponent<NavMeshObstacle>().enabled = false;
			}
		}
		else
		{
			GetComponent<Collider>().enabled = true;
			if(GetComponent<NavMeshObstacle>())
			{
				GetComponent<NavMeshObstacle>().enabled = true;
			}
		}
	}

	public override void Action ()
	{
		if(snipah && Vector3.Distance(snipah.transform.position,transform.position)<15 && Vector3.Distance(snipah.transform.position,transform.position)>2)
		{
			snipah.GetComponent<Sniper>().StopCoroutine("UpdatePos");
			snipah.GetComponent<Sniper>().StartCoroutine("UpdatePos", 1.0f);
			snipah.GetComponent<Sniper>().gotoplay = true;
			snipah.GetComponent<Sniper>().checker = true;
		}
		open = !open;
		if(open)
		{
			if(creak)
			{
				PitchChange();
				GetComponent<AudioSource>().PlayOneShot(creak);
			}
			// Flipping neg on every use reverses both the rotation direction and the stop test in
			// Update.
			neg = -neg;
			amt2 = amt;
		}
		else 
		{
			if(creak1)
			{
				PitchChange();
				GetComponent<AudioSource>().PlayOneShot(creak1);
			}
			neg = -neg;
			amt2 = 0;
		}
	}

	
	IEnumerator SniperSearch()
	{
		yield return new WaitForSeconds(Random.Range(0.5f, 1));
		if(snipah==null)
		{
			snipah = GameObject.FindGameObjectWithTag("Sniper");
		}
		if(snipah==null)
		{
			StartCoroutine(SniperSearch());
		}
	}

	public void PitchChange ()
	{
		// Pitch lands between 0.95 and 1.01.
		GetComponent<AudioSource>().pitch = 1 - Random.Range(-0.01f, 0.05f);
	}
}
