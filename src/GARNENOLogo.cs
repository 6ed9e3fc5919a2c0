/*
 * Runs the splash logo. After 0.8 s the eyes blink twice by swapping sprites every 0.1 s. After
 * another 0.6 s a white overlay fades in over ten 0.01 s steps, and then the logo and overlay are
 * hidden. The GUI is told the splash is ending, and the background fades out before the whole
 * object is deactivated.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GARNENOLogo : MonoBehaviour {

	public Image eye1;
	public Image eye2;
	public Sprite eyeOpen;
	public Sprite eyeClose;
	public Image whiteOut;
	public GameObject logo;
	public Image back;

	private void Start () {
		Invoke("closeEyes", 0.8f);
	}

	private void closeEyes() {
		eye1.sprite = eyeClose;
		eye2.sprite = eyeClose;
		Invoke("openEyes", 0.1f);
	}

	private void openEyes() {
		eye1.sprite = eyeOpen;
		eye2.sprite = eyeOpen;
		Invoke("closeEyes2", 0.1f);
	}

	private void closeEyes2() {
		eye1.sprite = eyeClose;
		eye2.sprite = eyeClose;
		Invoke("openEyes2", 0.1f);
	}

	private void openEyes2() {
		eye1.sprite = eyeOpen;
		eye2.sprite = eyeOpen;
		Invoke("remove", 0.6f);
	}
	
	private void remove() {
		StartCoroutine(fade());
	}

	private IEnumerator fade() {
		Color c = whiteOut.color;
		for (int i = 0; i < 10; i++) {
			// Ten steps of 0.1 add 1 to alpha in total, so the overlay reaches full opacity only
			// if it starts at 0.
			c.a += 0.1f;
			whiteOut.color = c;
			yield return new WaitForSeconds(0.01f);
		}
		logo.SetActive(false);
		whiteOut.gameObject.SetActive(false);

		StartCoroutine(fade2());
	}

	private IEnumerator fade2() {
		// Called before the background fade begins, so the GUI reacts while the background is
		// still fading.
		Globals.game.gui.onHideSplash();

		Color c = back.color;
		for (int i = 0; i < 10; i++) {
			c.a -= 0.1f;
			back.color = c;
			yield return new WaitForSeconds(0.01f);
		}

		gameObject.SetActive(false);
	}
}
