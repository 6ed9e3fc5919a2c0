/*
 * Fades a text label fully out or in as the shared WaterWave camera moves beyond or within dist.
 */
using UnityEngine;

public class SectorNumber : MonoBehaviour {
	TextMesh tm;
	bool _enabled=true;
	public float dist=42f;

	void Start () {
		tm = GetComponent<TextMesh>();
	}

	void FixedUpdate () {
		// _enabled holds the current state, so alpha is written only when the label crosses the
		// distance threshold.
		if (_enabled){
			if (Vector3.Distance(WaterWave.cam.transform.position,transform.position)>dist){
				visible(false);
			}
		}
		else{
			if (Vector3.Distance(WaterWave.cam.transform.position,transform.position)<=dist){
				visible(true);
			}
		}
	}

	void visible(bool v){
		_enabled = v;
		Color tc = tm.color;
		tc.a = v ? 1 : 0;
		tm.color = tc;
	}

}
