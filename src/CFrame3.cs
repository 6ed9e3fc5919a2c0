/*
 * Animates a thought. A second after startAnim, a thought cloud pops in with an elastic scale
 * tween and a sound, stays two seconds, then vanishes while head1 cross-fades into head2 over 0.75
 * s through each head's material _Value. startAnim must run before the swap, since it caches the
 * two materials that onUpdateTweenSwap writes.
 */
using UnityEngine;

public class CFrame3 : MonoBehaviour {
	
	public ComicAudio ca;	
	public GameObject head1;
	public GameObject head2;
	public GameObject mindCloud;

	private Material head1Mat;
	private Material head2Mat;

	private void Start () {	
	}

	public void startAnim() {
		head1Mat = head1.GetComponent<MeshRenderer>().sharedMaterial;
		head2Mat = head2.GetComponent<MeshRenderer>().sharedMaterial;
		head1.SetActive(true);
		head2.SetActive(false);
		head1Mat.SetFloat("_Value", 1);
		head2Mat.SetFloat("_Value", 0);
		mindCloud.SetActive(false);
		Invoke("showMindCloud", 1);
	}

	private void showMindCloud() {
		mindCloud.SetActive(true);
		// Applies the start scale at once, before the tween's first update.
		onUpdateTweenMC(new Vector3(0.5f, 0.5f, 1f));
		LeanTween.value(gameObject, onUpdateTweenMC, new Vector3(0.5f, 0.5f, 1f), new Vector3(1f, 1f, 1f), 0.7f).setEase(LeanTweenType.easeOutElastic).setOnComplete(onCompleteTweenMC);
		ca.playClip(ca.plops);
	}

	private void onUpdateTweenMC(Vector3 v) {
		mindCloud.transform.localScale = v;
	}

	private void onCompleteTweenMC() {
		Invoke("swapHeads", 2);
	}

	private void swapHeads() {
		mindCloud.SetActive(false);
		head2.SetActive(true);
		LeanTween.value(gameObject, onUpdateTweenSwap, 0f, 1f, 0.75f).setOnComplete(onCompleteTweenSwap);
	}

	private void onUpdateTweenSwap(float v) {
		// The two values always sum to 1; e.g. at v = 0.25, head1 gets 0.75 and head2 gets 0.25.
		head1Mat.SetFloat("_Value", 1 - v);
		head2Mat.SetFloat("_Value", v);
	}

	private void onCompleteTweenSwap() {
		// head1 is deactivated only once its value has reached 0.
		head1.SetActive(false);
	}
}
