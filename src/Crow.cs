/*
 * Ambient crows perch with random idle animations and caws, and raycast toward the player camera
 * and the sniper each physics step. They fly off when either is in clear line within 6 units. A
 * hit on a Player-tagged collider also restarts the sniper's UpdatePos coroutine and sets its
 * gotoplay and checker flags. Once flying, a crow climbs along a random unobstructed upward
 * direction, levels out over time, and is destroyed 20 seconds after takeoff.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Crow : MonoBehaviour {

	private int state = 0;
	public LayerMask mask;
	private bool flying;
	private Animator anim;
	private Vector3 flyvec;
	private float yvec;
	private AudioSource aud;
	public List<AudioClip> kra = new List<AudioClip>();

	/// <summary>
	/// Base caw interval in seconds. Kaw waits a random time between this and three times it, so
	/// 2–6 seconds while perched.
	/// </summary>
	private float krafloat = 2;

	public List<GameObject> player = new List<GameObject>();


	// Use this for initialization
	void Start () 
	{
		aud = GetComponent<AudioSource>();
		transform.eulerAngles = new Vector3(0,Random.Range(0,360),0);
		if(GameObject.FindGameObjectWithTag("MainCamera"))
		{
			player.Add(GameObject.FindGameObjectWithTag("MainCamera"));
		}
		if(GameObject.FindGameObjectWithTag("Sniper"))
		{
			player.Add(GameObject.FindGameObjectWithTag("Sniper"));
		}
		else 
		{
			StartCoroutine(GetSniper());
		}
		anim = GetComponentInChildren<Animator>();
		// Integer Random.Range excludes its maximum, so the idle state is 0, 1 or 2; state 3 marks
		// flight.
		state = Random.Range(0,3);
		StartCoroutine(IdleChange());
		StartCoroutine(Kaw());
	}

	void FixedUpdate () 
	{
		if(!flying && player.Count>0)
		{
			foreach (GameObject g in player) 
			{
				Ray ray = new Ray(transform.position, (g.transform.position-transform.position));
				RaycastHit hit = new RaycastHit();
				// The 6-unit length and the mask limit detection. A miss leaves hit.collider null,
				// so nothing happens for that target.
				Physics.Raycast(ray, out hit, 6, mask);
				if(hit.collider)
				{
					if(hit.collider.tag == "Sniper" || hit.collider.tag == "Player")
					{
						// Rechecked because an earlier target in this same loop may already have
						// started the flight.
						if(!flying)
						{
							FlyAway();
						}
						if(hit.collider.tag == "Player")
						{
							TriggerSniper();
						}
					}
				}
			}
		}
		if(flying)
		{
			// yvec eases toward 0 by a fraction of 0.3·deltaTime each step, so the climb flattens
			// gradually while the horizontal heading stays fixed. The crow moves 15 units per
			// second along its facing.
			yvec = Mathf.Lerp(yvec, 0 , Time.deltaTime*0.3f);
			Vector3 vec = new Vector3(flyvec.x, yvec, flyvec.z);
			transform.rotation = Quaternion.LookRotation(vec, transform.up);
			transform.position += transform.forward*Time.deltaTime*15;
		}
	}

	IEnumerator IdleChange()
	{
		yield return new WaitForSeconds(Random.Range(1,3));
		// Stops rescheduling once state is 3, so idle changes end when the crow takes off.
		if(state != 3)
		{
			state = Random.Range(0,3);
			anim.SetInteger("State", state);
			StartCoroutine(IdleChange());
		}
	}

	IEnumerator Kaw()
	{
		yield return new WaitForSeconds(Random.Range(krafloat, krafloat*3));
		if(!flying)
		{
			// Picks clip 0 or 1; clip 2 is the takeoff cry played in FlyAway, so kra needs at
			// least three clips.
			aud.PlayOneShot(kra[Random.Range(0,2)]);
			StartCoroutine(Kaw());
		}
	}

	void FlyAway()
	{
		aud.PlayOneShot(kra[2]);
		flying = true;
		RaycastHit hit = new RaycastHit();
		int tries = 0;
		// Retries random upward directions until one is free of obstacles within 200 units; with
		// no free direction, it takes the 20th.
		do
		{
			// Integer ranges give x and z in -10..9 and y in 6..9, so every candidate direction
			// points upward.
			flyvec = new Vector3(Random.Range(-10, 10), Random.Range(6,10), Random.Range(-10, 10)).normalized;
			Ray ray = new Ray(transform.position, flyvec);
			Physics.Raycast(ray, out hit, 200, mask);
		}while(hit.collider && ++tries < 20);
		transform.rotation = Quaternion.LookRotation(flyvec, transform.up);
		yvec = flyvec.y;
		krafloat = 1;
		state = 3;
		anim.SetInteger("State", state);
		// Removes the crow 20 seconds after takeoff, wherever it has flown.
		Destroy(this.gameObject, 20);
	}

	void TriggerSniper()
	{
		if(GameObject.FindGameObjectWithTag("Sniper"))
		{
			GameObject.FindGameObjectWithTag("Sniper").GetComponent<Sniper>().StopCoroutine("UpdatePos");
			GameObject.FindGameObjectWithTag("Sniper").GetComponent<Sniper>().StartCoroutine("UpdatePos", 1.0f);
			GameObject.FindGameObjectWithTag("Sniper").GetComponent<Sniper>().gotoplay = true;
			GameObject.FindGameObjectWithTag("Sniper").GetComponent<Sniper>().checker = true;
		}
	}

	IEnumerator GetSniper()
	{
		yield return new WaitForSeconds(2);
		// Polls every 2 seconds only until a second target has been added to the list.
		if(player.Count < 2)
		{
			if(GameObject.FindGameObjectWithTag("Sniper"))
			{
				player.Add(GameObject.FindGameObjectWithTag("Sniper"));
			}
			else 
			{
				StartCoroutine(GetSniper());
			}
		}
	}
}
