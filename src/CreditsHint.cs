/*
 * Toggles a hint: it shows the second child Text and raises the panel by top pixels, or hides that
 * Text and returns the panel to the zero anchored position.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsHint : MonoBehaviour {

	public int top = 28;
	private Text[] texts;
	private bool shown;

	private void Start () {	
		texts = GetComponentsInChildren<Text>();
		// GetComponentsInChildren also searches this object, so index 1 is the second Text found;
		// at least two must exist.
		texts[1].gameObject.SetActive(false);
	}
	
	public void toggle() {
		if (shown) {
			texts[1].gameObject.SetActive(false);
			transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
			shown = false;
		} else {
			texts[1].gameObject.SetActive(true);
			transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, top);
			shown = true;
		}
	}
}
