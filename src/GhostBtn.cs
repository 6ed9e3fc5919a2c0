/*
 * Logs a message when the object is clicked or when onMD is called.
 */
using UnityEngine;

public class GhostBtn : MonoBehaviour {

	public void onMD () {
		Debug.Log("MOUSE DOWN SHIT");
	}
	
	void OnMouseDown() {
		Debug.Log("MOUSE DOWN");
	}

}
