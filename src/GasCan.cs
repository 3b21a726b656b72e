using UnityEngine;

/// <summary>
/// Pickup that adds one to the shared gas count and then removes itself.
/// </summary>
public class GasCan : Useable {

	public AudioClip pk;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public override void Action ()
	{
		// PlayClipAtPoint plays on its own object, so the sound survives the Destroy below.
		AudioSource.PlayClipAtPoint(pk, transform.position, 0.3f);
		GasCounter.counter += 1;
		Destroy(this.gameObject);
	}
}
