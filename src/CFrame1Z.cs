/*
 * Sways an object sideways around its starting x while startAnim has set mode 1; stopAnim freezes
 * it where it stands.
 */
using UnityEngine;

public class CFrame1Z : MonoBehaviour {

	private Vector3 pos;
	private Vector3 origPos;
	private float phase;
	private int mode;
	public float off;
	
	public void startAnim() {
		mode = 1;
	}
	
	public void stopAnim() {
		mode = 0;
	}
	
	public void fall() {

	}

	private void Start () {
		origPos = transform.localPosition;
		pos = transform.localPosition;
	}
	
	private void FixedUpdate() {
		if (mode == 1) {
			// off shifts the sine phase, so instances with different off values sway out of step;
			// the amplitude is 0.04 units.
			pos.x = origPos.x + 0.04f * Mathf.Sin(off + phase);
			transform.localPosition = pos;
			phase += 0.1f;
		} 
	}
}
