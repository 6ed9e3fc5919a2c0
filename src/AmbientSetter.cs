/*
 * Switches the scene's ambient lighting between fixed presets for menu, morning, day, sunset and
 * mist, and also swaps the texture and intensity of a ScreenOverlay image effect on the same
 * object when one is found. Each preset reads entries 0, 1 and 2 of its color array as sky,
 * equator and ground colors, so every array needs at least three entries. The overlay is looked up
 * once in Start, so a preset applied before Start only changes the colors. The ContextMenu
 * attributes let each preset be applied from the Inspector.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class AmbientSetter : MonoBehaviour {
	public Color[] colorsMorning;
	public Color[] colorsDay;
	public Color[] colorsSunset;
	public Color[] colorsMist;

	public Texture2D morningOverlay;
	public Texture2D dayOverlay;
	public Texture2D sunsetOverlay;
	public Texture2D mistOverlay;
    ScreenOverlay so;


    public float morningOverValue = 0.2f;
    public float dayOverValue = 0.3f;
    public float sunsetOverValue = 0.3f;
    public float mistOverValue = 0.3f;
    // Use this for initialization
    void Start () {
        so = gameObject.GetComponent<ScreenOverlay>();
	}
	
    [ContextMenu("Set Menu")]
	public void setMenu() {
		// The menu preset uses the morning sky and ground colors but a fixed equator color, given
		// as 0-255 channel values divided by 255.
		RenderSettings.ambientSkyColor = colorsMorning [0];
        RenderSettings.ambientEquatorColor = new Color(81.0f/255.0f,101.0f/255.0f,121.0f/255.0f);
		RenderSettings.ambientGroundColor = colorsMorning [2];
	}

    [ContextMenu("Set Morning")]
	public void setMorning() {
        // Unity's object test is false when no ScreenOverlay was found, so the preset still sets
        // the ambient colors without it.
        if (so) {
            so.texture = morningOverlay;
            so.intensity = morningOverValue;
        }
		RenderSettings.ambientSkyColor = colorsMorning[0];
		RenderSettings.ambientEquatorColor = colorsMorning[1];
		RenderSettings.ambientGroundColor = colorsMorning[2];
	}
    [ContextMenu("Set Day")]
	public void setDay() {
        if (so)
        {
            so.texture = dayOverlay;
            so.intensity = dayOverValue;
        }
        RenderSettings.ambientSkyColor = colorsDay[0];
		RenderSettings.ambientEquatorColor = colorsDay[1];
		RenderSettings.ambientGroundColor = colorsDay[2];
	}
    [ContextMenu("Set Sunset")]
	public void setSunset() {
        if (so)
        {
            so.texture = sunsetOverlay;
            so.intensity = sunsetOverValue;
        }
        RenderSettings.ambientSkyColor = colorsSunset[0];
		RenderSettings.ambientEquatorColor = colorsSunset[1];
		RenderSettings.ambientGroundColor = colorsSunset[2];
	}
    [ContextMenu("Set Myst")]
	public void setMyst() {
        if (so)
        {
            so.texture = mistOverlay;
            so.intensity = mistOverValue;
        }
        RenderSettings.ambientSkyColor = colorsMist[0];
		RenderSettings.ambientEquatorColor = colorsMist[1];
		RenderSettings.ambientGroundColor = colorsMist[2];
	}
}
