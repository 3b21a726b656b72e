/*
 * Runs on the death camera. After 3 seconds it disables the Use component; one second later it
 * resets the gas count and loads the menu scene.
 */
using UnityEngine;
using System.Collections;

public class DeadSwitch : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(DieWait());
	}

	IEnumerator DieWait()
	{
		Debug.Log("switching");
		yield return new WaitForSeconds(3);
		Debug.Log("blacked");
		GetComponent<Use>().enabled = false;
		yield return new WaitForSeconds(1);
		Debug.Log("Done");
		GasCounter.counter = 0;
		Application.LoadLevel("Manu");
	}
}
