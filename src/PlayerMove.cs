using UnityEngine;

public class PlayerMove : MonoBehaviour {

	public float speed = 5.0f;
	public float fall;		//fall velocity cuz gravity
	public float crouch = 0.85f;
	public LayerMask crouchmask = 1;
	private Vector3 moveDir = new Vector3(0,0,0);
	private Vector3 stepOrigin;
	private bool airborne;
	private bool jump;
	private CharacterController charCont;
	public AudioClip step;
	
	void Start ()
	{
		stepOrigin = transform.position;

		charCont = transform.GetComponent<CharacterController> ();
		charCont.Move (Vector3.zero);
	}
	
	// A press is seen in the frame it happens, and kept for the next fixed step.
	void Update ()
	{
		if (Input.GetButtonDown ("Jump"))
			jump = true;
	}

	void FixedUpdate ()
	{

		// fall is a per-step vertical displacement, not a speed; it is added to the move directly.
		if (charCont.isGrounded) {
			if (airborne) {
				PitchChange (); //random pitch
				GetComponent<AudioSource> ().PlayOneShot (step);
				airborne = false;
				// Landing with fall below -0.45 per step kills the player; fall then resets to a
				// slight downward push.
				if (fall < -0.45f)
					GetComponent<Die>().DiePlayer ();
				fall = -0.01f;
			} if (Vector3.Distance (stepOrigin, transform.position) > 1f) {
				stepOrigin = transform.position;
				PitchChange (); //random pitch
				GetComponent<AudioSource> ().PlayOneShot (step);
			}
			if (jump)
				fall = 0.13f;
		} else {
			airborne = true;
			// The step origin follows the player while airborne, so landing does not count the
			// jump distance.
			stepOrigin = transform.position;
			fall -= 0.5f * Time.deltaTime; //add velocity to fall
		}
		jump = false;

		// Input is normalized so diagonals are not faster, then scaled by crouch, which doubles as
		// a speed factor.
		moveDir = transform.TransformDirection (new Vector3 (Input.GetAxis ("Horizontal"), 0f, Input.GetAxis ("Vertical")).normalized * Time.deltaTime * speed * crouch + new Vector3 (0f, fall, 0f));
		
		// Bumping the head while rising cancels upward motion.
		if (fall > 0) {
			RaycastHit head;
			Physics.Raycast (transform.position, transform.up, out head, charCont.height + 0.1f, crouchmask);
			if (head.collider)
				fall = 0;
		}
		
		if (Input.GetButton ("Crouch")) { //yay crouch
			crouch = Mathf.Lerp (crouch, 0.4f, Time.deltaTime *10);
		} else {
			RaycastHit check;
			// Standing up only happens when nothing is within 1.4 above; otherwise the player
			// stays crouched.
			Physics.Raycast(transform.position, transform.up, out check, 1.4f, crouchmask);
			if(!check.collider)
				crouch = Mathf.Lerp(crouch, 0.775f, Time.deltaTime *20);//stand up
			else
				crouch = Mathf.Lerp(crouch, 0.4f, Time.deltaTime *10);
		}
		
		// Capsule height is twice crouch, e.g. 0.775 gives 1.55 when standing and 0.4 gives 0.8
		// when crouched.
		transform.GetComponent<CharacterController> ().height = crouch * 2f;		//multiply crouch variable to charcont height
		transform.GetComponent<CharacterController> ().center = new Vector3 (0f, crouch, 0f); //move the character capsule to head position
		
		// The first child is taken to be the camera.
		if(transform.childCount > 0)
			transform.GetChild (0).localPosition = new Vector3 (0f, crouch * 1.7f, 0f); //place player camera
		
		// Purely sideways input with no forward or vertical part falls through to the else, which
		// moves only by fall.
		if(moveDir.z != 0 || moveDir.y != 0){
			charCont.Move (moveDir);	//actually apply movement
		}
		else
			charCont.Move(new Vector3(0,fall,0));
	}
	
	public void PitchChange ()
	{
		// Pitch ends up between 0.98 and 1.04.
		GetComponent<AudioSource> ().pitch = 1f - Random.Range (-0.04f, 0.02f);
	}
}
