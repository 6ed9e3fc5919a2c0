using UnityEngine;

/// <summary>
/// Has no behaviour.
/// </summary>
public class EventManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
