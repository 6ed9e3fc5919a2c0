using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// On start, resets the game's time scale and calls enable(false) on the car controller.
/// </summary>
public class UIScene : MonoBehaviour {
    public CarController carController;        

    private void Start () {
		Globals.game.resetTimeScale();
        carController.enable(false);
    }
	
	private void Update () {	
	}
}
