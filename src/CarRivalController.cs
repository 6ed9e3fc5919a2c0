/*
 * Runs a rival car: go switches its AI on, and reset puts the body back at the start, rewinds
 * waypoint tracking and switches the AI off.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class CarRivalController : MonoBehaviour {
	Rigidbody rb;
	CarSimpleController csc;
	CarAISimple cai;
	WaypointProgressTracker wppt;
	internal Transform start;

	void Start () {
		rb = GetComponent<Rigidbody> ();
		csc = GetComponent<CarSimpleController> ();
		cai = GetComponent<CarAISimple> ();
		wppt = GetComponent<WaypointProgressTracker> ();
	}

	internal void go(){
		cai.on ();
	}

	internal void reset(){
		bodyReset ();
		wppt.Reset ();
		cai.off ();
	}

	/// <summary>
	/// Runs Start itself if reset comes before Start, then places the car 5 units along world z
	/// from start, yaw taken from start's local z angle, with all motion zeroed.
	/// </summary>
	internal void bodyReset(){
		if (rb == null) {
			Start ();
		}
		Vector3 pos = start.position;
		pos.z += 5;
		rb.transform.position = pos;
		Vector3 rot = new Vector3 ();
		rot.y = start.localEulerAngles.z;
		rb.transform.eulerAngles = rot;
		rb.velocity = Vector3.zero;
		rb.angularVelocity = Vector3.zero;
	}

}
