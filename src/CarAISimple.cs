using UnityEngine;

/// <summary>
/// The driver of a rival car, switched on at the start and off on a reset.
/// </summary>
public class CarAISimple : MonoBehaviour
{
    public void on()
    {
        enabled = true;
    }

    public void off()
    {
        enabled = false;
    }
}
