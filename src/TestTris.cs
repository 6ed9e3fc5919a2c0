/*
 * Builds a random low-poly terrain tile: an (n+1)×(n+1) height grid is split into n×n cells, and
 * each cell becomes two flat-shaded triangles with their own six vertices and normals. Keypad4
 * rebuilds the terrain, Keypad5 saves a screenshot.
 */
using UnityEngine;

public class Quady{
	public Vector3[] vertices;
	public Vector3[] normals;
	/// <summary>
	/// Initialized per instance, so adding off never carries over between quads.
	/// </summary>
	public int[] indexes={0,1,2,3,4,5};

	public Quady(Vector3[] verts, int off){
		Vector3 n1 = Vector3.Cross(verts[0]-verts[1],verts[2]-verts[0]);
		Vector3 n2 = Vector3.Cross(verts[1]-verts[3],verts[2]-verts[3]);
		// Input corners are ordered (i,j), (i+1,j), (i,j+1), (i+1,j+1); this picks triangles 0-2-1
		// and 2-3-1.
		int[] ii = { 0, 2, 1, 2, 3, 1 };
		normals = new Vector3[6];
		vertices = new Vector3[6];
		for (int i=0; i<6; i++){
			vertices [i] = verts [ii [i]];
			if (i < 3) {
				normals [i] = n1;
			} else {
				normals [i] = n2;
			}
			// Shifts indices to this quad's slot, e.g. off 72 gives 72..77.
			indexes[i] += off;
		}
	}
}

public class TestTris : MonoBehaviour {
	public RenderTexture rt;
	public Camera cam;
	public float height=1f;
	public float chaos;
	float w=1f;
	private const int n = 10;
	private Vector3[,] allVerts = new Vector3[n+1,n+1];
	MeshFilter mf;
	Mesh mesh;


	void Start (){
		// Viewport width is height/width of the screen, giving a square render area.
		cam.rect = new Rect (0, 0, (float)Screen.height / Screen.width, 1f);
		mf = GetComponent<MeshFilter> ();
		mesh = new Mesh ();
		mf.mesh = mesh;
		randomizeVertices ();
		updateTriangles ();
	}

	void Update(){
		if (Input.GetKeyDown (KeyCode.Keypad4)){
			randomizeVertices ();
			updateTriangles ();
		}
		if (Input.GetKeyDown (KeyCode.Keypad5)) {
			Application.CaptureScreenshot ("Assets/Scene/textures/poly_myn.png");
		}
	}

	void randomizeVertices(){
		for (int i = 0;i <= n; i++){
			for (int j = 0; j <= n; j++) {
				float dx = 0.5f * chaos - chaos * Random.value;
				float dz = 0.5f * chaos - chaos * Random.value;
				// Border vertices keep exact grid spacing so the tile's edges stay straight;
				// interior ones shift up to chaos/2 in x and z.
				if (i == 0 || i == n || j == 0 || j == n) {
					dx = 0;
					dz = 0;
				}
				allVerts [i, j] = new Vector3 (w*i+dx, height * Random.value, w*j+dz);
			}
		}
	}

	void updateTriangles(){
		Vector3[] av2 = new Vector3[n*n*6];
		Vector3[] ovn = new Vector3[n*n*6];
		int[] triangleIndex = new int[n*n*6];

		for (int i = 0;i < n; i++){
			for (int j = 0;j < n; j++) {
				// Cell (i=2, j=1) with n=10 gives 6×12=72, the same slot in all three arrays.
				int off = 6 * (j * n + i);
				Vector3[] vverts = { 
					allVerts[i,j],allVerts[i+1,j],allVerts[i,j+1],allVerts[i+1,j+1]
				};
				Quady q = new Quady (vverts,off);
				q.vertices.CopyTo (av2,off);
				q.normals.CopyTo (ovn,off);
				q.indexes.CopyTo (triangleIndex,off);
			}
		}
		mesh.vertices = av2;
		mesh.normals = ovn;
		mesh.triangles = triangleIndex;
	}

}
