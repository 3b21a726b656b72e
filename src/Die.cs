/*
 * Handles the player's death. It submits the gas count, detaches the camera, swaps its look
 * control for the death sequence, and hands it to physics with its collider on, then destroys the
 * player object; the camera survives because it was unparented first.
 */
using UnityEngine;

public class Die : MonoBehaviour {

	public GameObject cam;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void DiePlayer ()
	{
		GameObject.FindGameObjectWithTag("Finish").GetComponent<Kong>().UpdateKong("Gas Cans", GasCounter.counter);
		cam.transform.parent = null;
		cam.GetComponent<MouseLook>().enabled = false;
		cam.GetComponent<DeadSwitch>().enabled = true;
		cam.GetComponent<Rigidbody>().isKinematic = false;
		cam.GetComponent<Collider>().enabled = true;
		Destroy(this.gameObject);
	}
}
