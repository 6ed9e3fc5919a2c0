/*
 * Moves the auto camera by offsets. reset(true) runs a fly-in; otherwise each physics step reads
 * free-cam keypad movement, right-stick angles and mouse drags.
 */
using UnityEngine;
using System.Collections;

public class TurnCam : MonoBehaviour {
	public AutoFPCam autofpcam;
	public GameObject cam;
	public Transform pivot;
	UnityStandardAssets.Cameras.SimpleAutoCam autocam;
	bool md = false;
	float pmx,pmy;
	bool flyingAround=false;
	const float vel = 0.2f;
	public float flyAngleX = 150f;
	public float flyAngleY = -35f;

	void Start () {
		autocam = gameObject.GetComponent<UnityStandardAssets.Cameras.SimpleAutoCam>();
	}
	
	void Update () {
	}

	/// <summary>
	/// Jumps the offsets to a random angle, then walks them back to zero in 100 steps about 0.015 s
	/// apart, with input paused meanwhile.
	/// </summary>
	IEnumerator fly(){
		flyingAround = true;
		int nsteps = 100;
		// Nested draws give -150 at 25%, -35 at 37.5%, 35 at 28.125% and 150 at 9.375%.
		if (Random.value < 0.25f){
			flyAngleX = -150;
		}
		else{
			if (Random.value < 0.5f){
				flyAngleX = -35;
			}
			else{
				if (Random.value < 0.75f){
					flyAngleX = 35f;
				}
				else{
					flyAngleX = 150;
				}
			}
		}
		// For example -150/100 = -1.5 per step, undone over 100 steps.
		float stepX = flyAngleX / nsteps;
		float stepY = flyAngleY/nsteps;
		autocam.addOffsets(flyAngleX,flyAngleY,false,true);
		yield return new WaitForSeconds (0.01f);
		for (int k=0; k<nsteps; k++){
			autocam.addOffsets(-stepX,-stepY,false,true);
			yield return new WaitForSeconds (0.015f);
		}
		flyingAround = false;
	}

	public void reset(bool first=false){
		autocam.resetOffsets ();
		autofpcam.resetOffsets ();
		// Stops a running fly, so flyingAround has to be cleared here too.
		StopAllCoroutines ();
		flyingAround = false;
		if (first) {
			StartCoroutine (fly ());
		}
	}

	void FixedUpdate () {
		if (flyingAround) {
			return;
		}

		if (Globals.freeCams && cam.activeSelf) {
			float step = 0.08f;
			Vector3 mov = new Vector3 (0, 0, 0);
			// When keys are pressed together, the later check on the same axis wins.
			if (Input.GetKey (KeyCode.Keypad9)) {
				mov.z = step;
			}
			if (Input.GetKey (KeyCode.Keypad7)) {
				mov.z = -step;
			}
			if (Input.GetKey (KeyCode.Keypad4)) {
				mov.x = -step;
			}
			if (Input.GetKey (KeyCode.Keypad6)) {
				mov.x = step;
			}
			if (Input.GetKey (KeyCode.Keypad8)) {
				mov.y = step;
			}
			if (Input.GetKey (KeyCode.Keypad2)) {
				mov.y = -step;
			}
			pivot.Translate (mov);
		}

		// Stick angles only apply when the mouse was not held; without a gamepad the offsets snap
		// back to zero once a drag ends.
		if(!md){
			if (Inputs.gamepadEnabled){
				float stickYrot = Input.GetAxis("Stick2X");
				float stickXrot = Input.GetAxis("Stick2Y");
				// Dead zone: stick values under 0.1 count as zero; full tilt gives -45 and 110.
				if (Mathf.Abs(stickYrot)<0.1){
					stickYrot=0f;
				}
				if (Mathf.Abs(stickXrot)<0.1){
					stickXrot=0f;
				}
				autocam.setOffsets(-45*stickXrot,110*stickYrot);
			}
			else{
				autocam.setOffsets(0f,0f);
			}

		}
		if (Input.GetMouseButton(0) && Time.timeScale!=0) { 
			
			// At the start of a drag the previous position is reset, so the first delta is zero,
			// not a jump.
			if(!md){
				pmx = Input.mousePosition.x;
				pmy = Input.mousePosition.y;
			}
			autocam.addOffsets(vel*(Input.mousePosition.x-pmx),-vel*(Input.mousePosition.y-pmy),true,false);
			pmx = Input.mousePosition.x;
			pmy = Input.mousePosition.y;
		}
		// Remembers this step's button state for the next step's drag start check.
		md = Input.GetMouseButton (0);
	}
}
