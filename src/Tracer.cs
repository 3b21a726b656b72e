using UnityEngine;

public class Tracer : MonoBehaviour {

	private float dist = 0; //for lerp
	public Vector3 end; //target

	void Start ()
	{
	
	}

	void Update ()
	{
		transform.position = Vector3.Lerp(transform.position, end, dist);//move to target
		// A fixed share per frame, so the tracer disappears after 7 frames whatever the frame
		// rate.
		dist += 0.155f;
		if (dist > 1) //after reaching target destroy
			Destroy (this.gameObject);
	}
}
