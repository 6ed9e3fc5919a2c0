/*
 * Scrolls the water texture against camera movement and drives a shader phase.
 */
using UnityEngine;

public class WaterTexSurface : MonoBehaviour {
	Material mat;
	Vector2 pos = new Vector2();
	float s = 0.04f;
	float phase;
	public float waveSpeed = 0.03f;

	void Start () {
		MeshRenderer mr = GetComponent<MeshRenderer> ();
		mat = mr.material;
	}
	
	void FixedUpdate () {
		if (Camera.main == null) {
			return;
		}
		// Scale s=0.04: camera x of 100 gives offset -4.
		pos.x = -s*Camera.main.transform.position.x;
		pos.y = -s*Camera.main.transform.position.z;
		mat.SetTextureOffset ("_MainTex",pos);
		phase += waveSpeed;
		// Wraps near 2π (6.28) to keep the phase in one wave cycle.
		if (phase > 2*3.14){
			phase = 0;
		}
		mat.SetFloat("_Phase",phase);
	}
}
