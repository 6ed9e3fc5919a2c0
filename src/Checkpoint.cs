using UnityEngine;

/// <summary>
/// A gate the car must pass: its children are the trigger (tagged "Checkpoint") and its look.
/// Only the children are switched off, so GetComponentsInChildren still finds the gate.
/// </summary>
public class Checkpoint : MonoBehaviour
{
    public void enable()
    {
        setChildren(true);
    }

    public void disable()
    {
        setChildren(false);
    }

    void setChildren(bool v)
    {
        foreach (Transform c in transform)
        {
            c.gameObject.SetActive(v);
        }
    }
}
