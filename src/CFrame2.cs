/*
 * Plays a waking sequence. Two seconds after startAnim the eyes appear, blink once (hidden for
 * 0.15 s), and then the warn object flashes twice for 0.4 s each, 0.3 s apart. startAnim zeroes
 * both counters and hides both objects, so the sequence can be rerun.
 */
using UnityEngine;

public class CFrame2 : MonoBehaviour {

	public ComicAudio ca;
	public GameObject eyes;
	public GameObject warn;
	private int blinks, wblinks;

	public void startAnim() {
		blinks = 0;
		wblinks = 0;
		Globals.game.setMusic(Globals.game.ambient);
		Invoke("wakeUp", 2);
		eyes.SetActive(false);
		warn.SetActive(false);
	}

	private void wakeUp() {
		eyes.SetActive(true);
		Invoke("blink", 0.2f);
	}

	private void blink() {
		blinks++;
		eyes.SetActive(false);
		Invoke("blinkEnd", 0.15f);
	}

	private void blinkEnd() {
		eyes.SetActive(true);
		if (blinks < 1) {
			Invoke("blink", 0.2f);
		} else {
			Invoke("wblink", 0.2f);
		}
	}

	private void wblink() {
		wblinks++;
		warn.SetActive(true);
		Invoke("wblinkEnd", 0.4f);
	}

	private void wblinkEnd() {
		warn.SetActive(false);
		// wblinks counts the flashes; after the second one the chain ends with warn hidden.
		if (wblinks < 2) {
			Invoke("wblink", 0.3f);
		}
	}

	private void warnRem() {
		warn.SetActive(false);
	}
}
