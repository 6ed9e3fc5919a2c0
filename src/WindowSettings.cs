/*
 * Holds two settings pages on the two faces of one object. It flips between them by rotating 180
 * degrees and passes input and display-mode changes to the pages.
 */
using UnityEngine;

public class WindowSettings : MonoBehaviour {

	public SettingsPage[] pages;
	
	internal int currentPage = 0;

	
	void Start () {
	}
	
	public void updateValues() {
		
		for(int j=0; j<pages.Length; j++) pages[j].updateValues();
	}

	public void nextPage() {
		LeanTween.cancel(gameObject);
		// The rotation goes to 180 and then 360 degrees, so every flip turns the same way.
		if(currentPage==0) LeanTween.rotateLocal(gameObject, new Vector3(0, 180, 0), 0.4f).setEase(LeanTweenType.easeOutCirc).setUseEstimatedTime(true);
		else LeanTween.rotateLocal(gameObject, new Vector3(0, 360, 0), 0.4f).setEase(LeanTweenType.easeOutCirc).setUseEstimatedTime(true);
		// currentPage toggles between 0 and 1, so only the first two pages are ever reached.
		currentPage = 1-currentPage;
	}
	
	public void navigate(int dir) {
		pages[currentPage].navigate(dir);
	}
	
	public void keyMode() {
		for(int j=0; j<pages.Length; j++) pages[j].keyMode();
	}
	
	public void mouseMode() {
		for(int j=0; j<pages.Length; j++) pages[j].mouseMode();
	}
	
}
