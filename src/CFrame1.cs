/*
 * Plays a scripted comic panel as a timed chain. startAnim resets the hero and the shadow material
 * and starts the companion animations. Four seconds later breakBranch tilts the hero with a bounce
 * and dims the shadow. The tilt's completion schedules branchFall a second later, which drops the
 * hero and fades the shadow to zero. onCompleteBranch then stops the two swaying objects and plays
 * a landing clip.
 */
using UnityEngine;

public class CFrame1 : MonoBehaviour {

	public ComicAudio ca;
	public Transform hero;
	public MeshRenderer shadow;
	public CFrame1Butt cfButt;
	public CFrame1Z cz1;
	public CFrame1Z cz2;
	
	public void startAnim() {
		// The value is set on sharedMaterial, so every renderer using that material sees it.
		shadow.sharedMaterial.SetFloat("_Value", 1);
		Invoke("breakBranch", 4);
		cfButt.startAnim();
		cz1.startAnim();
		cz2.startAnim();
		// Restores the upright rotation and height that the tilt and fall tweens change, so a
		// replay starts from the same pose.
		hero.localEulerAngles = new Vector3(hero.localEulerAngles.x, hero.localEulerAngles.y, 0);
		hero.localPosition = new Vector3(hero.localPosition.x, -1.19f, hero.localPosition.z);
	}

	private void breakBranch() {
		ca.playClip(ca.branchCrack);
		LeanTween.rotateZ(hero.gameObject, -9, 0.18f).setOnComplete(onCompleteTweenHero).setEase(LeanTweenType.easeOutBounce);
		LeanTween.value(gameObject, 1f, 0.3f, 0.18f).setOnUpdate(onUpdateTweenShad);
	}

	private void onUpdateTweenShad(float v) {
		shadow.sharedMaterial.SetFloat("_Value", v);
	}

	private void onCompleteTweenHero() {
		Invoke("branchFall", 1);
	}

	private void branchFall() {
		ca.playClip(ca.woosh);
		LeanTween.moveLocalY(hero.gameObject, -9.2f, 0.23f).setOnComplete(onCompleteBranch);
		LeanTween.value(gameObject, 0.3f, 0f, 0.18f).setOnUpdate(onUpdateTweenShad);
	}

	private void onCompleteBranch() {
		cz1.stopAnim();
		cz2.stopAnim();
		ca.playClip(ca.fallInBush);
	}
}
