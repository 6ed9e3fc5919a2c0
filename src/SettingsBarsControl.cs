/*
 * Holds an inspector-assigned array of PB3D bars for a settings screen.
 */
using UnityEngine;

public class SettingsBarsControl : MonoBehaviour {

	public PB3D[] bars;
	
	public void setValue(int n, float value) {
	}
	
}
