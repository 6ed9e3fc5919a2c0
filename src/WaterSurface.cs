/*
 * Flattens the mesh at start by setting each vertex's local z to zero.
 */
using UnityEngine;

public class WaterSurface : MonoBehaviour {
	public float h=1f;
	public float scale=0.01f;

	void Start () {
		MeshFilter mf = GetComponent<MeshFilter> ();
		Vector3[] verts = mf.mesh.vertices;
		for (int i=0; i<verts.Length; i++){
			verts[i].z = 0;
		}
		mf.mesh.vertices = verts;
	}

	void FixedUpdate(){
	}
}
