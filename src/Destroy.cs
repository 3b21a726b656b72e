using UnityEngine;

/// <summary>
/// Removes its object timer seconds after it starts.
/// </summary>
public class Destroy : MonoBehaviour {

	public float timer = 1;

	// Use this for initialization
	void Start () 
	{
		Destroy(this.gameObject, timer);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
