/*
 * Turns on depth texture rendering for this camera at start.
 */
using UnityEngine;

public class TestTrisCamera : MonoBehaviour {
	void Start () {
		Camera cam = GetComponent<Camera> ();
		cam.depthTextureMode = DepthTextureMode.Depth;
		Debug.Log ("SET DEP");
	}
	
	void Update () {
	
	}

	void FixedUpdate(){
	}

}
