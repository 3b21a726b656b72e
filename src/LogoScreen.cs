using UnityEngine;
using System.Collections;

/// <summary>
/// Loads the scene named in scenes after timer seconds.
/// </summary>
public class LogoScreen : MonoBehaviour {

	public float timer = 3;
	public string scenes = "Manu";
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(Logoup());
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	IEnumerator Logoup()
	{
		yield return new WaitForSeconds(timer);
		Application.LoadLevel(scenes);
	}
}
