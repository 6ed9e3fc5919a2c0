/*
 * Works like Gui, but choosing a chapter slides that chapter's panel off to the left while the
 * level-select panel follows it in from the right. An iTween value tween drives the slide, and
 * onUpdateTween moves both panels on each step. chaptersInitX and the 960 offset are the resting
 * positions that showWelcome restores. A chapter click sets Globals.chapter before updateData
 * runs, so level data reflects the chosen chapter.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Vehicles.Car;

public class GuiNew : MonoBehaviour {
	public GameObject logoScreen;
	public GameObject welcomeScreen;
	public RectTransform chapter1Panel;
	float chaptersInitX;
	public RectTransform chapter2Panel;
	RectTransform levelSelectRect;

	public GameObject inGameUI;
	public GameObject levelSelectScreen;

	public DemoModeSwitcher modeSwitcher;

	InGameUI inGameUIScript;
	LevelSelectScreen levelSelectScreenScript;

	AudioSource asc;

	public static void cleanFocus(){
		EventSystem.current.SetSelectedGameObject(Globals.game.gameObject);
	}
	// Use this for initialization
	void Start () {
		// Stores chapter1Panel's resting x. showWelcome later puts both chapter panels back to
		// this value.
		chaptersInitX = chapter1Panel.anchoredPosition.x;
		asc = gameObject.GetComponent<AudioSource>();
		inGameUIScript = inGameUI.GetComponent<InGameUI>();
		levelSelectScreenScript = levelSelectScreen.GetComponent<LevelSelectScreen>();
		inGameUI.SetActive(false);
		levelSelectScreen.SetActive(true);

		levelSelectRect = levelSelectScreen.GetComponent<RectTransform>();
		Vector3 pos = levelSelectRect.anchoredPosition;
		// Parks level select 960 units right of its anchor before any slide happens.
		pos.x = 960;
		levelSelectRect.anchoredPosition = pos;

		welcomeScreen.SetActive(true);
		logoScreen.SetActive(true);

		levelSelectScreenScript.SlowInit();
	}

	public void Chapter1Click(){
		Debug.Log("CHAPTER1CLCIK");
		Globals.chapter = 1;
		slide(chapter1Panel);
	}
	public void Chapter2Click(){
		Globals.chapter = 2;
		slide(chapter2Panel);
	}
	/// <summary>
	/// The panel the running tween moves. onUpdateTween reads it on every step.
	/// </summary>
	RectTransform slideTarget;
	void slide(RectTransform target){
		Debug.Log("SLIDE");
		slideTarget = target;
		asc.mute = false;
		asc.PlayOneShot(asc.clip);
		levelSelectScreenScript.updateData();
		// Tweens x over 0.5 s with linear easing, from the panel's current x to -960 minus half
		// its width. For a width of 400 that end value is -1160. Ignoring timescale lets the slide
		// run even when Time.timeScale is zero. The callbacks are found by name on this
		// GameObject.
		iTween.ValueTo (gameObject, iTween.Hash("from", slideTarget.anchoredPosition.x, "to", -960 - 0.5f * slideTarget.sizeDelta.x, "onupdate", "onUpdateTween", "oncomplete", "onCompleteTween", "easeType", "linear", "time", 0.5, "ignoretimescale", true));
	}

	void onUpdateTween(float v){
		Vector3 pos = slideTarget.anchoredPosition;
		pos.x = v;
		slideTarget.anchoredPosition = pos;
		pos = levelSelectRect.anchoredPosition;
		// Keeps level select glued to the panel's right edge. At the end, with a width of 400, v
		// is -1160, and -1160 + 200 + 960 gives 0, so level select finishes at its anchor.
		pos.x = v + 0.5f * slideTarget.sizeDelta.x + 960;
		levelSelectRect.anchoredPosition = pos;
	}
	
	void onCompleteTween(){
		
	}

	/// <summary>
	/// Undoes a slide by putting both chapter panels back at chaptersInitX and level select back at
	/// 960.
	/// </summary>
	void showWelcome(){
		Vector3 pos = chapter1Panel.anchoredPosition;
		pos.x = chaptersInitX;
		chapter1Panel.anchoredPosition = pos;
		pos = chapter2Panel.anchoredPosition;
		pos.x = chaptersInitX;
		chapter2Panel.anchoredPosition = pos;
		pos = levelSelectRect.anchoredPosition;
		pos.x = 960;
		levelSelectRect.anchoredPosition = pos;
		welcomeScreen.SetActive(true);
	}
	void hideWelcome(){
		welcomeScreen.SetActive(false);
	}

	public void showLevelSelect() {
		if(welcomeScreen.activeSelf){
			hideWelcome();
		}
		inGameUIScript.onHide();
		inGameUI.SetActive(false);
		levelSelectScreen.SetActive(true);
		levelSelectScreenScript.updateData();
	}

	public void showInGameUI() {
		if(welcomeScreen.activeSelf){
			hideWelcome();
		}
		levelSelectScreen.SetActive(false);
		inGameUI.SetActive(true);
		inGameUIScript.onShow();
	}

	public void showCredits() {
		levelSelectScreenScript.showCredits();
	}

	public void showWin() {
		inGameUIScript.showWin();
	}
	public void hideWindow() {
		inGameUIScript.hideWindow();
	}

	public void togglePause() {

	}
	public void showPause() {

	}
	public void hidePause(bool wait = true) {

	}
	public void spaceSignal() {
		if(inGameUI.activeSelf){	
			inGameUIScript.spaceSignal();
		} else {
			asc.PlayOneShot(asc.clip);
			// Unlike Gui, space on the welcome screen only plays the click and leaves welcome
			// showing.
			if(!welcomeScreen.activeSelf){
				levelSelectScreenScript.spaceSignal();
			}
		}
	}
	public void backSignal() {
		if(inGameUI.activeSelf){	
			inGameUIScript.backSignal();
		} else {
			if(welcomeScreen.activeSelf) {
				Application.Quit();
			}
			// This check is separate from the one above, so when welcome and level select are both
			// active, both branches run.
			if(levelSelectScreen.activeSelf) {
				showWelcome();
			}
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
