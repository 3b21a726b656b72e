/*
 * Keeps one audio object alive across scene loads; any later copy finds the static slot taken and
 * destroys itself.
 */
using UnityEngine;

public class AmbiSound : MonoBehaviour {

	public static GameObject obj;

	// Use this for initialization
	void Start () 
	{
		if(obj == null)
		{
			obj = this.gameObject;			
		}
		else 
		{
			Destroy(this.gameObject);
		}
	}
	
	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}
}
