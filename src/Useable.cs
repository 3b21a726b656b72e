using UnityEngine;

/// <summary>
/// Base class for interactable objects; subclasses override Action, and objectName is shown in the
/// prompt.
/// </summary>
public class Useable : MonoBehaviour {

	public string objectName;

	// Use this for initialization
	void Start () {
	
	}

	public virtual void Action() { }
}
