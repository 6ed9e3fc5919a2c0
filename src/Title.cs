/*
 * Each frame, pins the object at the top centre of the main camera's view, dist units in front,
 * and turns it to face the camera.
 */
using UnityEngine;

public class Title : MonoBehaviour {
    public float dist = 0.4f;

    private void Start () {	
	}
	
	private void Update () {
	    transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.85f, dist));
	    transform.LookAt(Camera.main.transform);
	}
}
