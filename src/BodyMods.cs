/*
 * Swaps a car's body modifications and their matching fake shadows, which are parallel arrays
 * sharing one index. For each mod it also replaces all four wheel models and sets the camber. init
 * caches a wheel container under each of the first four alignments and hides every mod; setMod
 * runs init itself if Start has not yet.
 */
using UnityEngine;

public class BodyMods : MonoBehaviour {
    public Material bodyMat;
    public Color[] defaultColors;
    public GameObject[] mods;
    public GameObject[] wheelPrefabs;
    public GameObject[] fakeShads;
    public Transform[] alignments;
    [HideInInspector]
    public bool isCaster;

    bool inited;
    int current = -1;
    public void nextMod() {
        // The index wraps around: with three mods, current 2 goes to 0, and the starting value -1
        // goes to 0.
        int ind = current + 1;
        if (ind >= mods.Length) {
            ind = 0;
        }
        setMod(ind);
    }

    public void setColor(Color c) {
        bodyMat.SetColor("_Color", c);
    }

    public void setMod(int ind) {
        if (!inited) {
            init();
        }
        // Choosing the mod that is already current does nothing, so the wheels are not rebuilt.
        if (ind == current) { return ; }
        if (current >= 0) {
            mods[current].SetActive(false);
            fakeShads[current].SetActive(false);
        }
        mods[ind].SetActive(true);
        fakeShads[ind].SetActive(true);
        // Mods are picked out by GameObject name: "Mod_Shakotan" uses wheel prefab 2 with camber
        // 20, "Mod_Rally" uses prefab 1, and any other uses prefab 0; the last two use no camber.
        if (mods[ind].name == "Mod_Shakotan") {
            setWheels(2);
            setCamber(20);
        } else if (mods[ind].name == "Mod_Rally") {
            setWheels(1);
            setCamber(0);
        } else { setWheels(0);
            setCamber(0);
        }
        current = ind;
    }
    Transform[] wheelConts = new Transform[4];
    void setWheels(int ind) {
        for (int i = 0; i<4; ++i)
        {
            // Each container's first child is destroyed and a new prefab instance is placed at the
            // container's origin with no rotation.
            Destroy(wheelConts[i].GetChild(0).gameObject);
            var wheel=Instantiate(wheelPrefabs[ind]);
            wheel.transform.SetParent(wheelConts[i]);
            wheel.transform.localPosition = Vector3.zero;
            wheel.transform.localEulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// isCaster is true for any nonzero camber. Alignments after index 1 get the negated angle, so
    /// with 20 the first two get +20 and the rest -20.
    /// </summary>
    void setCamber(float v) {
        if (v == 0)
        {
            isCaster = false;
        }
        else {
            isCaster = true;
        }
        for (int i = 0; i<alignments.Length; ++i)
        {
            var angles = alignments[i].localEulerAngles;
            angles.z = v;
            if (i > 1)
            {
                angles.z = -angles.z;
            }
            alignments[i].localEulerAngles = angles;
        }
    }

	// Use this for initialization
	void Start () {
        if (!inited) init();
	}

    void init() {
        
        for (int i = 0; i<4; ++i)
        {
            // Each wheel container is the first child of the first child of its alignment, and its
            // own first child is the wheel that setWheels replaces.
            wheelConts[i] = alignments[i].GetChild(0).GetChild(0);
        }
        for (int i=0; i<mods.Length; ++i)
        {
            if (mods[i] != null)
                mods[i].SetActive(false);
            
        }
        inited = true;
    }
	
}
