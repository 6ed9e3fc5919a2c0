/*
 * Flies an object in from a fixed start point, lets it rest for a second, then flies it off,
 * flapping two wing transforms by scaling them on y.
 */
using UnityEngine;

public class CFrame1Butt : MonoBehaviour {

	public Transform lwing;
	public Transform rwing;
	
	private int mode;
	private Vector3 ws;
	private float phase;

	private void Start () {
		// Keeps the wings' x and z scale; only y is overwritten later.
		ws = lwing.localScale;
	}

	public void startAnim() {
		transform.localPosition = new Vector3(4.2f, 5.2f, transform.localPosition.z);
		Invoke("flyMyButt", 1);
	}

	private void flyMyButt() {
		mode = 1;
		// iTween calls onComplete by name when the move ends.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0.5f, 1.56f, transform.localPosition.z), "islocal", true, "time", 2, "oncomplete", "onComplete", "easeType", iTween.EaseType.easeOutSine));
	}

	private void onComplete() {
		mode = 2;
		Invoke("flyAway", 1);
	}

	private void flyAway() {
		mode = 1;
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-2f, 5.2f, transform.localPosition.z), "islocal", true, "time", 2, "easeType", iTween.EaseType.easeOutSine));
	}
	
	private void FixedUpdate() {
		// Mode 1 flaps fast and full (phase step 0.5, y scale from -1 to 1). Mode 2 flaps slowly
		// at half amplitude. Mode 0, the initial value, leaves the wings as they are.
		if (mode == 1) {
			ws.y = Mathf.Cos(phase);
			lwing.localScale = ws;
			rwing.localScale = ws;
			phase += 0.5f;
		} if (mode == 2) {
			ws.y = 0.5f * Mathf.Cos(phase);
			lwing.localScale = ws;
			rwing.localScale = ws;
			phase += 0.1f;
		}
	}
}
