/*
 * Acts as the escape point. Its label shows whether eight gas cans are collected; using it with
 * eight or more submits the count, resets it and loads the win scene.
 */
using UnityEngine;

public class Car : Useable {

	// Update is called once per frame
	void Update () 
	{
		if(GasCounter.counter < 8)
		{
			objectName = "Not Enough Gas";
		}
		else 
		{
			objectName = "Escape";
		}
	}

	public override void Action ()
	{
		if(GasCounter.counter >= 8)
		{
			GameObject.FindGameObjectWithTag("Finish").GetComponent<Kong>().UpdateKong("Gas Cans", GasCounter.counter);
			GasCounter.counter = 0;
			Application.LoadLevel("Win");
		}
	}
}
