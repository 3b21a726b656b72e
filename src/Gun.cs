/*
 * The sniper's weapon fires at the player camera on request. Fire shoots only once the timer
 * exceeds rof. Each shot resets the timer to a small random value, plays the sound at a
 * distance-based pitch, spawns flash, smoke and tracer, and raycasts toward the player with random
 * spread. A hit on a CharacterController kills the player and knocks the released camera away.
 */
using UnityEngine;
using System.Collections;

public class Gun : MonoBehaviour {

	public float rof = 2;
	public float inac = 1;
	public float flashsize = 2;
	private float timer = 5;
	public int dist;
	public GameObject smoke;
	public GameObject dust;
	public GameObject tracer;
	public GameObject fire;
	public GameObject barrel;
	private bool ready;
	public AudioClip shootSound;
	public LayerMask mask;
	private AudioSource aud;
	private GameObject player;
	
	public float startPitch;
	void Start () 
	{
		aud = GetComponent<AudioSource>();
		startPitch = aud.pitch;
		player = GameObject.FindGameObjectWithTag("MainCamera");
	}

	void Update()
	{
		timer += Time.deltaTime;
		// Pitch is 20 / distance, clamped to 0.95–1. At 10 units that is 2, clamped to 1; at 40
		// units it is 0.5, clamped to 0.95.
		startPitch = 20/Vector3.Distance(player.transform.position, transform.position);
		if(startPitch > 1)
		{
			startPitch = 1;
		}
		if(startPitch < 0.95f)
		{
			startPitch = 0.95f;
		}
	}

	public void Fire ()
	{
		// Since Shoot resets the timer to 0–0.4, with rof 2 consecutive shots come roughly 1.6–2
		// seconds apart.
		if(timer>rof)
		{
			Shoot();
		}
	}

	void Shoot()
	{
		timer = Random.Range(0,0.4f);
		PitchChange();
		aud.PlayOneShot(shootSound);
		GameObject fl =Instantiate(fire, barrel.transform.position, transform.rotation) as GameObject;
		fl.transform.parent = transform;
		fl.transform.localScale = new Vector3(Random.Range(0.7f,1.1f),Random.Range(0.7f,1.1f),Random.Range(0.7f,1.1f))* flashsize;
		fl.transform.localEulerAngles = new Vector3(0,0,Random.Range(0,180));
		Instantiate(smoke, barrel.transform.position, transform.rotation);
		// Spread is up to inac on each axis in the gun's local space, added to an unnormalised aim
		// vector, so the same spread deflects the shot less at longer range.
		Vector3 vec = new Vector3(Random.Range(-inac, inac), Random.Range(-inac, inac), Random.Range(-inac, inac));
		// The ray starts 0.3 units along the gun's up from the root object's position, not at the
		// barrel.
		Ray ray = new Ray( transform.root.transform.position+transform.up*0.3f, (player.transform.position-(transform.root.transform.position+transform.up*0.3f))+transform.TransformDirection(vec));
		RaycastHit hit = new RaycastHit();
		Physics.Raycast(ray, out hit, dist, mask);
		GameObject tracerfire = (GameObject)Instantiate(tracer, barrel.transform.position,transform.rotation);
		if(hit.collider)
		{
			tracerfire.GetComponent<Tracer>().end = hit.point;
			GameObject d = Instantiate(dust, hit.point, Quaternion.FromToRotation(Vector3.forward,hit.normal)) as GameObject;
			d.transform.parent = hit.collider.transform;
			Vector3 dir = hit.point-transform.position;
			if(hit.collider.GetComponent<CharacterController>())
			{
				Debug.Log("Dead");
				hit.collider.GetComponent<Die>().DiePlayer();
				// Unity defers Destroy to the end of the frame, so the collider's child and Die
				// component are still readable after DiePlayer. The impulse waits for the next
				// physics step, after DiePlayer has made the camera rigidbody non-kinematic.
				StartCoroutine(RigidForce(dir, hit.collider.transform.GetChild(0).transform.position, hit.collider.GetComponent<Die>().cam.GetComponent<Rigidbody>()));
			}
		}
		else 
		{
			Debug.Log("end");
			// On a miss, the tracer ends dist units along the barrel's forward.
			tracerfire.GetComponent<Tracer>().end = barrel.transform.position + (barrel.transform.forward*dist); 
		}
	}

	public void PitchChange ()
	{
		GetComponent<AudioSource>().pitch = startPitch - Random.Range(-0.02f, 0.02f);
	}

	IEnumerator RigidForce(Vector3 push, Vector3 pos, Rigidbody rig)
	{
		// Waits for the next physics step before pushing the camera.
		yield return new WaitForFixedUpdate();
		// Applies an impulse of 10 along the shot direction at the given position.
		rig.AddForceAtPosition(push.normalized*10,pos, ForceMode.Impulse);
	}

	public void ReadyUp ()
	{
		if(!ready)
		{
			ready = true;
			float distance = Vector3.Distance(transform.position, player.transform.position);
			// Primes the timer by distance: with rof 2, 80 units gives 2 − √4 = 0, a full wait,
			// and 20 units gives 2 − 1 = 1, about one second. The ready flag blocks re-priming
			// until ReadyDown.
			timer = rof - Mathf.Sqrt(distance/20);
		}
	}

	public void ReadyDown ()
	{
		ready = false;
	}
}
