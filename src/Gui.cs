/*
 * Switches the menu between welcome, level-select and in-game panels by turning their GameObjects
 * on and off. It also sends space and back input to whichever panel is active. Start caches the
 * AudioSource and the InGameUI and LevelSelectScreen components, so every other method relies on
 * Start having run. Level select stays active beneath the welcome screen, so hiding welcome
 * reveals it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Vehicles.Car;

public class Gui : MonoBehaviour {
	public enum NavDirection { RIGHT = 0, UP = 1, LEFT = 2, DOWN = 3 }
	public GameObject logoScreen;
	public GameObject welcomeScreen;
	public GameObject inGameUI;
	public GameObject levelSelectScreen;

	InGameUI inGameUIScript;
	LevelSelectScreen levelSelectScreenScript;

	AudioSource asc;

	/// <summary>
	/// Sets the EventSystem selection to the game's object, so no UI element keeps keyboard focus.
	/// </summary>
	public static void cleanFocus(){
		EventSystem.current.SetSelectedGameObject(Globals.game.gameObject);
	}
	// Use this for initialization
	void Start () {
		asc = gameObject.GetComponent<AudioSource>();
		inGameUIScript = inGameUI.GetComponent<InGameUI>();
		levelSelectScreenScript = levelSelectScreen.GetComponent<LevelSelectScreen>();
		inGameUI.SetActive(false);
		// Level select is active from the start but sits under the welcome and logo screens.
		levelSelectScreen.SetActive(true);

		welcomeScreen.SetActive(true);
		logoScreen.SetActive(true);
	}

	public void welcomeClick(){
		asc.mute = false;

		welcomeScreen.GetComponent<Welcome>().stopAnim();
		levelSelectScreen.SetActive(true);

		// Invoke finds hideWelcome by its name string, so renaming that method silently breaks
		// this delayed hide.
		Invoke("hideWelcome", 0.25f);
	}

	void showWelcome(){
		welcomeScreen.SetActive(true);
		welcomeScreen.GetComponent<Welcome>().reset();
	}
	void hideWelcome(){
		welcomeScreen.SetActive(false);
	}

	public void showLevelSelect() {
		if(welcomeScreen.activeSelf){
			hideWelcome();
		}
		// onHide runs before the panel is deactivated, while InGameUI is still active.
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
		// onShow runs after activation, so the panel is live when it sets itself up.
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
			// Outside the game every space press plays the click. The first press only dismisses
			// welcome, and later presses go to level select.
			asc.PlayOneShot(asc.clip);
			if(welcomeScreen.activeSelf) {
				hideWelcome();
			} else {
				levelSelectScreenScript.spaceSignal();
			}
		}
	}
	public void backSignal() {
		if(inGameUI.activeSelf){	
			inGameUIScript.backSignal();
		} else {
			if(welcomeScreen.activeSelf) {
				// Back on the welcome screen quits the application. Back from level select brings
				// the welcome screen back on top.
				Application.Quit();
			} else if(levelSelectScreen.activeSelf) {
				showWelcome();
			}
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
