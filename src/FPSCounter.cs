/*
 * Shows frames per second in a Text, recomputed once a second by checkFPS rescheduling itself with
 * Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour {
    public int FramesPerSec { get; protected set; }

	private Text debug;
	private int lastFrameCount;
	private float lastTime;

	private void Start () {
		Debug.Log("Start FPS Counter");
		debug = GetComponent<Text>();

        checkFPS();
	}

	private void checkFPS () {
		float timeSpan = Time.realtimeSinceStartup - lastTime;
		int frameCount = Time.frameCount - lastFrameCount;
		// This is the average over the interval; e.g. 58 frames over 0.97 s rounds to 60. The
		// first call measures from startup, because lastTime and lastFrameCount start at 0.
		FramesPerSec = Mathf.RoundToInt(frameCount/timeSpan);
		debug.text = FramesPerSec.ToString() + " fps";
		lastFrameCount = Time.frameCount;
		lastTime = Time.realtimeSinceStartup;
		Invoke("checkFPS", 1);
	}
}
