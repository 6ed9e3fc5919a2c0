/*
 * Holds three serialized colours for the inspector; the class has no logic of its own.
 */
using UnityEngine;

public class TempColor : MonoBehaviour {
    public Color color1;
    public Color color2;
    public Color color3;
}
