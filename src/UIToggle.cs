/*
 * Defines two button helpers. SimpleButton shows a hand cursor on hover and plays the click sound
 * from the _Gui object's AudioSource. SimpleToggle flips an on flag on each click and shows off as
 * half-transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleButton : MonoBehaviour {

	private UnityEngine.UI.Button btn;
    public Texture2D handCursor;
    private AudioSource asc;
    /// <summary>
    /// The cursor hotspot sits 6 pixels in from the texture's left edge.
    /// </summary>
    Vector2 hotPoint = new Vector2(6, 0);
 
    void Start(){
		asc = GameObject.Find("_Gui").GetComponent<AudioSource>();
		btn = GetComponent<UnityEngine.UI.Button>();
    }

    public void mouseEnter () {
        // A button that is not interactable neither sets nor clears the cursor.
        if (btn.interactable) {
            Cursor.SetCursor(handCursor, hotPoint, CursorMode.Auto);
        }
    }

    public void mouseExit() {
        if (btn.interactable) {
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }
    }

	public void onClick() {
		if (asc != null) {
			asc.PlayOneShot(asc.clip);
		}
	}
}


public class SimpleToggle : MonoBehaviour {

	private UnityEngine.UI.Button btn;
    public bool on = true;

	void Start(){
		btn = gameObject.GetComponent<UnityEngine.UI.Button>();
		btn.onClick.AddListener(click);
	}

	private void click() {
		on = !on;
		btn.image.color = new Color(1f, 1f, 1f, on ? 1f : 0.5f);
	}

	public void setValue(bool v) {
		on = v;
		// setValue can run before Start, so the Button is fetched here if still missing.
		if (btn == null) {
			btn = gameObject.GetComponent<UnityEngine.UI.Button>();
		}
		btn.image.color = new Color(1f, 1f, 1f, on ? 1f : 0.5f);
	}
}
