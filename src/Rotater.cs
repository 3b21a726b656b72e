/*
 * Spins the object about its local forward axis at speed degrees per second.
 */
using UnityEngine;

public class Rotater : MonoBehaviour {

	public float speed = 3f;

	void Start ()
	{
	
	}

	void Update ()
	{
		transform.Rotate (Vector3.forward * speed * Time.deltaTime);
	}
}
