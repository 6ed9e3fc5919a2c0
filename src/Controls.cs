/*
 * Cross-fades four direction icons with their text labels, so that the icons show when the labels
 * are hidden and the reverse. While animating, it holds each state for 2.5 seconds of real time
 * and then fades to the other one.
 */
using UnityEngine;

public class Controls : MonoBehaviour {

	public UnityEngine.UI.Text upTxt;
	public UnityEngine.UI.Image upImg;
	
	public UnityEngine.UI.Text downTxt;
	public UnityEngine.UI.Image downImg;
	
	public UnityEngine.UI.Text leftTxt;
	public UnityEngine.UI.Image leftImg;
	
	public UnityEngine.UI.Text rightTxt;
	public UnityEngine.UI.Image rightImg;
	
	Color ic, tc;
	
	bool anim;
	float va;
	
	float startStillTime;
	
	public void startAnim() {
		anim = true;
		startStillTime = Time.realtimeSinceStartup;
	}
	
	public void stopAnim() {
		anim = false;
	}
	
	/// <summary>
	/// Images take alpha v and texts take 1-v. Because ic keeps v, later steps can read the current
	/// level from ic.a.
	/// </summary>
	void setAlpha( float v ) {
		
		ic.a = v;
		upImg.color = ic;
		downImg.color = ic;
		leftImg.color = ic;
		rightImg.color = ic;
		
		tc.a = 1-v;
		upTxt.color = tc;
		downTxt.color = tc;
		leftTxt.color = tc;
		rightTxt.color = tc;
	}
	
	void Start () {
		tc = upTxt.color;
		ic = upImg.color;
		
		setAlpha( 1.0f );
	}
	
	void Update () {
		
		if( !anim ) return;
		
		// A fade moves 0.02 per frame, so going from 1 to 0 takes about 50 frames. It stops once
		// alpha reaches either end, and the hold timer restarts there.
		if( va!=0 ) {
			
			setAlpha( ic.a+va );
			
			if(ic.a>=1.0f || ic.a<=0.0f) {
				va = 0.0f;
				
				startStillTime = Time.realtimeSinceStartup;
			}
			
		} else {
			
			// After the hold the fade turns toward the other end. Start sets alpha to 1, so the
			// first fade goes down.
			if( Time.realtimeSinceStartup-startStillTime >= 2.5f ) {
				if( ic.a>=1.0f ) va = -0.02f;
				else va = 0.02f;
			}
			
		}
	}
}
