/*
 * Shows a time as 3D digit meshes. Start takes the meshes of charsCont's children in child order
 * as the digit table, so child i must be the glyph for digit i, and then shows zero. setTime turns
 * a frame count into three fields through Globals.framesToTimeArray and fills five places.
 */
using UnityEngine;

public class Chars3D : MonoBehaviour {
    public GameObject charsCont;
    Mesh[] chars = new Mesh[12];
    public MeshFilter[] places;
	// Use this for initialization
	void Start () {
        int i = 0;
        foreach(Transform ch in charsCont.transform) {
            chars[i] = ch.gameObject.GetComponent<MeshFilter>().sharedMesh;
            ++i;
        }
        setTime(0);
	}

    public void setTime(float t) {
        setTimeArray(Globals.framesToTimeArray(t));
    }

    void setTimeArray(int[] p) {
        // The first field gets one place, its ones digit, so 12 shows as 2; the second and third
        // fields get tens and ones places.
        int tens = p[0] / 10;
        int ones = p[0] % 10;
        places[0].mesh = chars[ones];
        tens= p[1] / 10;
        ones = p[1] % 10;
        places[1].mesh = chars[tens];
        places[2].mesh = chars[ones];
        tens = p[2] / 10;
        ones = p[2] % 10;
        places[3].mesh = chars[tens];
        places[4].mesh = chars[ones];
    }

    void FixedUpdate()
    {
    }
	
}
