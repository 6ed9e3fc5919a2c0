/*
 * Gives each wave a random size and keeps it turned toward the shared camera.
 */
using UnityEngine;

public class WaterWave : MonoBehaviour {
	/// <summary>
	/// Shared camera, also read by SectorNumber; it must be set before any physics step.
	/// </summary>
	public static Transform cam;

	void Start () {
		// Random uniform scale from 0.7 to 2.0.
		float scale = 0.7f + 1.3f * Random.value;
		transform.localScale = new Vector3 (scale, scale, scale);
	}
	
	void FixedUpdate () {
		// Points forward opposite the camera's forward, so the wave faces the camera.
		transform.LookAt (transform.position + cam.rotation * Vector3.back, Vector3.up);
	}

	void Update(){
		
	}
}
