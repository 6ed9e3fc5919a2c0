/*
 * Drops the pause window in from six units above and springs three buttons back into place one
 * after another, all with elastic easing on unscaled time so it works while the game is paused.
 */
using UnityEngine;

public class PauseWindow3D : MonoBehaviour {

	public GameObject[] btns;
	
	float origY;
	float[] btnsOrigZ = new float[3];
	
    void Awake() {
		origY = transform.localPosition.y;
		// The first three entries of btns are required and only those are animated.
		for(int j=0; j<3; j++) btnsOrigZ[j] = btns[j].transform.localPosition.z;
    }

	public void showOff() {
		// Stops every iTween animation, not just the ones on this window.
		iTween.Stop();
		
		for(int j=0; j<3; j++) {
			LeanTween.cancel(btns[j]);
			
    		btns[j].transform.localPosition = new Vector3(btns[j].transform.localPosition.x, btns[j].transform.localPosition.y, btnsOrigZ[j]+0.3f);
			// Durations of 1.5, 2.0 and 2.5 s make the buttons settle in turn, each from 0.3 units
			// out.
			LeanTween.moveLocalZ(btns[j], btnsOrigZ[j], 1.5f+0.5f*j).setEase(LeanTweenType.easeOutElastic).setUseEstimatedTime(true);
		}
		
		LeanTween.cancel(gameObject);
		transform.localPosition = new Vector3(transform.localPosition.x, origY+6, transform.localPosition.z);
		LeanTween.moveLocalY(gameObject, origY, 1.0f).setEase(LeanTweenType.easeOutElastic).setUseEstimatedTime(true);
	}

}
