/*
 * Drives an enemy that teleports to a random Nest node, then hunts the player through a
 * self-rescheduling UpdatePos coroutine. Each frame a raycast toward the camera decides whether
 * the player is seen. On sight it stops, faces the player and fires the rifle, and its accuracy
 * sharpens over time. Within 15 units it enters close combat, slowing and chasing the player until
 * five seconds pass unseen, while looping coroutines play footsteps and trigger Useable objects
 * ahead.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Sniper : MonoBehaviour {
	
	private GameObject player;
	public List<GameObject> nodes = new List<GameObject>();
	private Vector3 nodeToGo;
	private NavMeshAgent nava;
	private Animator animCont;
	private int state;
	private int gascheck;
	public float speed = 5.5f;
	public float cqspeed = 2.5f;
	public LayerMask mask;
	private float hone = 30f;
	private float maxhone = 40f;
	private float honein = 1.5f;
	private float honeout = 5f;
	private bool cqb;
	private bool randNode;
	public bool gotoplay;
	public GameObject rifle;
	private GameObject cam;
	private AudioSource aud;
	public bool los;
	public bool checker;
	private float minfov = 120f;
	private float maxfov = 60f;

	public AudioClip step;
	public AudioSource steper;
	
	void Start ()
	{
		nava = GetComponent<NavMeshAgent> ();
		nava.enabled = false;
		aud = GetComponent<AudioSource> ();
		animCont = GetComponent<Animator> ();
		cam = GameObject.FindGameObjectWithTag ("MainCamera");
		player = GameObject.FindGameObjectWithTag ("Player");

		// Nodes set in the inspector are kept and every Nest-tagged object is appended, so a node
		// listed both ways appears twice.
		foreach (GameObject a in GameObject.FindGameObjectsWithTag ("Nest")) {
			nodes.Add (a);	
		}

		StartCoroutine (Footstep ());
		Teleport ();

		StartCoroutine (OpenDoor ());
	}

	void Update ()
	{
		if (gascheck != GasCounter.counter) {
			gascheck = GasCounter.counter;
			StopCoroutine ("UpdatePos");
			// The retarget interval uses integer division before the float cast: counter 0 gives
			// 60 s, 1 gives 30+8=38, 2 gives 20+16=36, and 5 gives 10+40=50.
			StartCoroutine ("UpdatePos", (float)(60 / (GasCounter.counter + 1) + GasCounter.counter * 8));
		}

		Vector3 seeDir = cam.transform.position - (transform.position + transform.up * 0.3f); // making a vector to player
		Ray sight = new Ray (transform.position + transform.up * 0.3f, seeDir);
		RaycastHit see;
		Physics.Raycast (sight, out see, 300f, mask);

		// The player counts as seen when the first masked hit is the player and either the angle
		// test passes or the player is within 10 units.
		if (see.collider && see.collider.gameObject == player && (Vector3.Angle (seeDir, transform.forward) < minfov || Vector3.Angle (seeDir, transform.forward) > maxfov|| Vector3.Distance(player.transform.position, transform.position) < 10f)) {
			if(Vector3.Distance(player.transform.position, transform.position) < 15f){
				// Close sighting stops the close-combat timer; footsteps and door checks go on.
				StopCoroutine ("CQBend");
				if (!cqb) {
					cqb = true;	
					nava.speed = cqspeed;
				}
			}
			randNode = false;
			checker = true;
			// hone falls toward 0 while the player is seen and rises toward maxhone otherwise; the
			// rifle's inac is hone/10, so the starting 30 gives 3.
			hone = Mathf.Lerp (hone, 0f, Time.deltaTime * honein);
			StopCoroutine ("UpdatePos");
			gotoplay = false;
			los = true;
			
			Vector3 rot = new Vector3 (player.transform.position.x, transform.position.y, player.transform.position.z) - transform.position;
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (rot), Time.deltaTime * 20);
			
			nodeToGo = transform.position;
			
			rifle.transform.rotation = Quaternion.LookRotation(cam.transform.position - rifle.transform.position);
			rifle.GetComponent<Gun> ().inac = hone/10;
			rifle.GetComponent<Gun> ().ReadyUp ();
			rifle.GetComponent<Gun> ().Fire ();
		} else {
			if(!cqb){
				rifle.GetComponent<Gun> ().ReadyDown ();
				
				hone = Mathf.Lerp (hone, maxhone, Time.deltaTime * honeout);
				
				// nodeToGo equals the position after a sighting has held the agent in place, so
				// losing sight with checker set sends it to the node nearest the player after 1 s.
				if (nodeToGo == transform.position && checker == true && !gotoplay) {		//if agent reaches destination, head to player, unless a path to him has not been found
					StopCoroutine ("UpdatePos");
					StartCoroutine ("UpdatePos", 1f);
					gotoplay = true;
				}
				
				los = false;
			} else if(cqb && player){
				hone = Mathf.Lerp (hone, maxhone, Time.deltaTime * honeout);
				StopCoroutine ("UpdatePos");
				// Losing sight restarts the 5 s timer, so close combat ends after 5 s without sight.
				if (los) {
					StopCoroutine ("CQBend");
					StartCoroutine ("CQBend");
				}
				los = false;
				nodeToGo = player.transform.position;
			}
		}

		if (hone < maxhone - 0.05) {
			// Volume grows as hone shrinks: hone 30 aims at 1/35, about 0.029, and hone 0 aims at
			// 0.2.
			aud.volume = Mathf.Lerp (aud.volume, 1 / (hone + 5), Time.deltaTime * honeout);
		} else {
			aud.volume = Mathf.Lerp (aud.volume, 0, Time.deltaTime * honeout);
		}
		
		if (nava.enabled == true && nava.destination != nodeToGo) {//cant set dest if agent is off
			nava.destination = nodeToGo;
		}

		if (nava.velocity.magnitude > 3) {
			state = 2;
		} else if (nava.velocity.magnitude > 0.1) {
			state = 1;
		} else {
			state = 0;
			animCont.SetInteger ("State", state);
		}

		if(animCont.GetInteger ("State") != state)
			animCont.SetInteger ("State", state);
	}

	/// <summary>
	/// Every call reschedules itself, so one chain of updates stays active until a sighting stops it.
	/// </summary>
	public IEnumerator UpdatePos(float t)
	{
		yield return new WaitForSeconds (t);

		float dis = 1000;

		// After a sighting it picks the node nearest the player, capped at 1000 units; otherwise,
		// while unseen, it picks a random node.
		if (checker) {
			checker = false;
			foreach (GameObject g in nodes) {
				if (player && Vector3.Distance (player.transform.position, g.transform.position) < dis) {
					dis = Vector3.Distance (player.transform.position, g.transform.position);
					nodeToGo = g.transform.position;
					randNode = false;
				}
			}
		} 
		else if (!los) {
			int picker = Random.Range(0, nodes.Count);
			nodeToGo = nodes[picker].transform.position;
			randNode = true;
		}

		// Random or chase targets wait a full 60 s before the next pick, while a nearest-node pick
		// uses the gas-based interval.
		if (randNode == true || gotoplay == true) {
			StartCoroutine ("UpdatePos", 60f);
			gotoplay = false;
		}
		else
			StartCoroutine ("UpdatePos", (float)(60 / (GasCounter.counter + 1) + GasCounter.counter * 8));
	}

	private IEnumerator OpenDoor ()
	{
		yield return new WaitForSeconds (0.5f);
		
		Ray sight = new Ray (transform.position + transform.up * 0.3f, transform.forward);
		RaycastHit see;
		Physics.Raycast (sight, out see, 1f, mask);
		// Every half second, a Useable within 1 unit straight ahead has its Action called.
		if (see.collider && see.collider.GetComponent<Useable> ()) {
			see.collider.GetComponent<Useable> ().Action ();
		}
		
		StartCoroutine (OpenDoor ());
			
	}

	private IEnumerator CQBend()
	{
		randNode = false;
		yield return new WaitForSeconds (5);
		if (cqb) {
			cqb = false;
			nava.speed = speed;
			StartCoroutine("UpdatePos", 2f);
		}
	}

	private IEnumerator Footstep ()
	{
		// Footsteps play every 0.2 s, only while the agent moves faster than 1 unit per second.
		if (nava.velocity.magnitude > 1)
			steper.PlayOneShot (step);
		yield return new WaitForSeconds (0.2f);
		StartCoroutine (Footstep ());
	}

	private void Teleport ()
	{
		nava.enabled = false;
		int start = Random.Range(0, nodes.Count);
		transform.position = nodes [start].transform.position;
		checker = false;
		nodeToGo = nodes [start].transform.position;
		nava.enabled = true;
	}
}
