using UnityEngine;

/// <summary>
/// The menu panel of gold wheels, one shown for each cup won.
/// </summary>
public class PanelWheels : MonoBehaviour
{
    public GameObject[] wheels;

    public void updatePanel()
    {
        for (int i = 0; i < wheels.Length; i++)
        {
            wheels[i].SetActive(i < Globals.totalCups);
        }
    }
}
