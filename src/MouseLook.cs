/*
 * Turns the object from mouse input. With toggleDir set it pitches from vertical movement; when
 * cleared it yaws from horizontal movement, easing toward the target angle each frame.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour {

	public static float speedx = 10f;
	public static float speedy = 10f;
	public float rotHori;	// rotation variable
	public float rotVert;
	public bool toggleDir = true;

	void Start()
	{
		// Starting rotVert from the current yaw keeps the first frame from snapping to zero.
		rotVert = transform.eulerAngles.y;
	}
	
	void FixedUpdate()
	{
	}

	void Update()
	{
		if (toggleDir == true) {
			rotHori += Input.GetAxis ("Mouse Y") * -speedy * Time.deltaTime * 10f;
			// The clamp keeps the pitch short of straight up or down.
			rotHori = Mathf.Clamp (rotHori, -88, 88); // declare min,max for rotation
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (new Vector3 (rotHori, transform.eulerAngles.y, transform.eulerAngles.z)), Time.deltaTime * 50);
		}
		
		if (toggleDir == false) {
			// Wrapping keeps rotVert near 0 to 360 before the new delta is added, so 365 becomes
			// 5.
			if (rotVert > 360)
				rotVert -= 360;
			if (rotVert < 0)
				rotVert += 360;

			rotVert += Input.GetAxis ("Mouse X") * speedx * Time.deltaTime * 10f;
			// Slerp factor of deltaTime*50 is 1 at 0.02 s frames, so the turn is near instant.
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (new Vector3 (transform.eulerAngles.x, rotVert, transform.eulerAngles.z)), Time.deltaTime * 50);
		}
	}
}
