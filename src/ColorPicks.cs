/*
 * Holds a list of colors set in the Unity inspector.
 */
using UnityEngine;

public class ColorPicks : MonoBehaviour {
    public Color[] colors;
}
