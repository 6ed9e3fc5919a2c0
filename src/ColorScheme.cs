/*
 * Exposes a static color1, blue by default, readable without an instance; the component itself
 * does nothing.
 */
using UnityEngine;

public class ColorScheme : MonoBehaviour {
	public static Color color1 = Color.blue;

	public ColorScheme() {
	}
	private void Start () {	
	}

	private void Update () {	
	}
}
