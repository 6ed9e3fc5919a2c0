/*
 * Moves the particle emitter to a point on the water, keeping its own height, and emits 50
 * particles.
 */
using UnityEngine;

public class WaterSplash : MonoBehaviour {
	ParticleSystem ps;

	void Start () {
		ps = GetComponent<ParticleSystem> ();
	}

	public void splashAt(float sx, float sz){
		transform.position = new Vector3 (sx, transform.position.y, sz);
		ps.Emit (50);
	}
}
