/*
 * Moves a highlight bar over a list of settings rows and passes left and right input to the
 * highlighted row. The bar slides to each row's height and shrinks to half width on one side for
 * rows marked as left or right.
 */
using UnityEngine;

public class SettingsPage : MonoBehaviour {

	public SettingsItem[] items;
	public Transform selection;
	
	int currentSelect = 0;
	float baseSelScaleX;
	float baseSelPosZ;
	
	void Start () {
		baseSelScaleX = selection.localScale.x;
		baseSelPosZ = selection.localPosition.z;
	}
	
	public void updateValues() {
		for(int j=0; j<items.Length; j++) items[j].updateValues();
	}
	
	public void navigate(int dir) {
		// Left and right (0 and 2) change the value of the current row. Up and down (1 and 3) move
		// the highlight and wrap around the ends.
		if(dir==0 || dir==2) {
			if(dir==0) items[currentSelect].inc();
			if(dir==2) items[currentSelect].dec();
			return;
		}
		if(dir==1) currentSelect--;
		if(dir==3) currentSelect++;
		
		if(currentSelect<0) currentSelect=items.Length-1;
		if(currentSelect>items.Length-1) currentSelect=0;
		
		// Hidden rows are skipped by moving again in the same direction.
		if(!items[currentSelect].gameObject.activeSelf) {
			navigate(dir);
			return;
		}
		
		LeanTween.cancel(selection.gameObject);
		LeanTween.moveLocalY(selection.gameObject, items[currentSelect].transform.localPosition.y, 0.15f).setEase(LeanTweenType.easeInOutCirc).setUseEstimatedTime(true);
		
		// A half-width bar is shifted by a quarter of the base width. For example, base width 2
		// gives width 1 centred at ±0.5.
		if(items[currentSelect].side!=0) {
			LeanTween.scaleX(selection.gameObject, 0.5f*baseSelScaleX, 0.15f).setEase(LeanTweenType.easeInOutCirc).setUseEstimatedTime(true);
			if(items[currentSelect].side==1)
				LeanTween.moveLocalZ(selection.gameObject, baseSelPosZ+0.25f*baseSelScaleX, 0.15f).setEase(LeanTweenType.easeInOutCirc).setUseEstimatedTime(true);
			else
				LeanTween.moveLocalZ(selection.gameObject, baseSelPosZ-0.25f*baseSelScaleX, 0.15f).setEase(LeanTweenType.easeInOutCirc).setUseEstimatedTime(true);
			return;
		} 
		
		// Full width and centre are restored only if an earlier one-sided row shrank the bar.
		if(selection.localScale.x!=baseSelScaleX) {
			LeanTween.scaleX(selection.gameObject, baseSelScaleX, 0.15f).setEase(LeanTweenType.easeInOutCirc).setUseEstimatedTime(true);
			LeanTween.moveLocalZ(selection.gameObject, baseSelPosZ, 0.15f).setEase(LeanTweenType.easeInOutCirc).setUseEstimatedTime(true);
		}
		
	}
	
	public void selectionToObject(GameObject obj) {
		selection.gameObject.SetActive(true);
		LeanTween.cancel(selection.gameObject);
		LeanTween.moveLocalY(selection.gameObject, obj.transform.localPosition.y, 0.15f).setEase(LeanTweenType.easeInOutCirc).setUseEstimatedTime(true);
	}
	
	public void keyMode() {
		selection.gameObject.SetActive(true);
	}
	
	public void mouseMode() {
		selection.gameObject.SetActive(false);
	}
	
}
