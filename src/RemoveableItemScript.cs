using UnityEngine;

/// <summary>
/// Has no behaviour of its own; it only marks an object by the presence of the component.
/// </summary>
public class RemoveableItemScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
