using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// The leaf of a level: the car takes it by driving through its trigger.
/// </summary>
public class Collectable : MonoBehaviour
{
    bool taken;

    public void reset()
    {
        taken = false;
        gameObject.SetActive(true);
    }

    void OnTriggerEnter(Collider coll)
    {
        if (taken || coll.GetComponentInParent<CarController>() == null) return;
        taken = true;
        gameObject.SetActive(false);
        Globals.game.scene.collect();
    }
}
