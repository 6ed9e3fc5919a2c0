/*
 * Shows a smoothed frame time and fps, refreshed once a second; Update keeps an exponential moving
 * average of deltaTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour {

	private Text debug;
	private float deltaTime;	
	
	private void Start () {
		Debug.Log("Start FPS Display");
		debug = GetComponent<Text>();
        checkFPS();
    }
	
	private void Update () {  
        // Moves 10% of the way toward each new frame time; e.g. an average of 0.020 and a frame of
        // 0.010 give 0.019.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    private void checkFPS () {
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        debug.text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        Invoke("checkFPS", 1);
    }
}
