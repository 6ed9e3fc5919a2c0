/*
 * Switches the scene between a demo view and gameplay by toggling the ground and environment
 * objects and picking the camera through camSwitcher.
 */
using UnityEngine;

public class DemoModeSwitcher : MonoBehaviour {

	public GameObject ground;
	public GameObject environ;
	public CameraSwitcher camSwitcher;
	public GameObject inGameLight;
	public GameObject demoLight;
	public UnityStandardAssets.Vehicles.Car.CarController cc;
	public Camera gui3DCamera;
	public GameObject title;

	public void switchToDemo() {
		ground.SetActive(false);
		environ.SetActive(false);
		camSwitcher.setCamera("gui", false);
		// Re-enables the car object for the demo if it had been switched off.
		if (!cc.gameObject.activeSelf) {
			cc.gameObject.SetActive(true);
		}
	}

	public void switchToGame() {
		cc.demoOff();
        ground.SetActive(true);
        environ.SetActive(true);
		// When Globals.freeCams is set, the camera is not switched back to "current".
		if (!Globals.freeCams) {
			camSwitcher.setCamera("current", false);
		}
	}
}
