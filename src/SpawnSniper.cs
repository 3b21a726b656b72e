/*
 * Spawns the sniper prefab here after a random 45 to 64 second wait, or at once when the gas
 * counter rises above zero, then removes itself.
 */
using UnityEngine;
using System.Collections;

public class SpawnSniper : MonoBehaviour {

	public GameObject snipes;
	
	void Start ()
	{
		StartCoroutine (TimesUp ());
	}

	void Update ()
	{
		if (GasCounter.counter > 0) {
			StopAllCoroutines();
			Instantiate (snipes, transform.position, Quaternion.identity);
			Destroy (this.gameObject);
		}
	}

	private IEnumerator TimesUp ()
	{
		yield return new WaitForSeconds(Random.Range(45, 65));
		Instantiate (snipes, transform.position, Quaternion.identity);
		Destroy (this.gameObject);
	}
}
