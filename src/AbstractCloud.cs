/*
 * Builds a 10 by 5 grid of particle objects, each picked at random from two prefabs, under this
 * object. Every frame it slides them along z and wraps any that pass the near end back to the far
 * end, so the cloud seems to drift without end.
 */
using UnityEngine;
using System;

public class AbstractCloud : MonoBehaviour {

	public GameObject particle;
	public GameObject particle2;
	const int nx = 10;
	const int ny = 5;
	const float gx = 14f;
	const float gy = 5f;


    private GameObject[] particles = new GameObject[nx*ny];
	/// <summary>
	/// Span of the grid along z (14 × 10 = 140) and along y (5 × 5 = 25); subtracting half of each
	/// centers the grid on the parent.
	/// </summary>
	private float w = gx * nx;
	private float h = ny * gy;

    	// Use this for initialization
	void Start () {
		for (int i = 0; i < nx; i++) {
			for (int j = 0; j < ny; j++) {
				GameObject g;
				if (UnityEngine.Random.value < 0.5) {
					g = Instantiate (particle);
				} else {
					g = Instantiate (particle2);
				}
				g.transform.SetParent (transform);
				// Rows sit 5 apart, from -12.5 to 7.5. Columns start at -70 and step 14 plus up to
				// 1 extra. x is a random offset in [0, 7).
				g.transform.localPosition = new Vector3 (UnityEngine.Random.value * gx * 0.5f, j * gy - 0.5f * h, i*(gx + UnityEngine.Random.value) - 0.5f*w);
				int id = j * nx + i;
				particles [id] = g;
			}
		}
	}

	private void scroll () {
		foreach (GameObject o in particles) {
			o.transform.Translate (0, 0, -0.02f);
			Vector3 pos = o.transform.localPosition;
			// Once a particle passes z = -70 it jumps to z = +70 and keeps its x and y.
			if (pos.z < -0.5f * w) {
				o.transform.localPosition = new Vector3(o.transform.localPosition.x, o.transform.localPosition.y, 0.5f*w);
			}
		}
	}
    	
	// Update is called once per frame
	void Update () {
		scroll ();
	}
}
