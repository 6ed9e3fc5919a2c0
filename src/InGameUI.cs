/*
 * Drives the in-race HUD: time and speed texts, the level's target and best times, and hint panels
 * that slide with LeanTween on estimated time, so they still move while the game is paused. At
 * most one modal window is tracked in curWind. showWindow drops it in from above the screen, and
 * hideWindow switches it off either at once or 0.2 s later. The controls window pauses the scene
 * while it is shown, and space or back input closes it and resumes the scene. Start caches the
 * Controls component, so it must run before showControls or hideControls.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InGameUI : MonoBehaviour
{
	public GameObject keyHints;

	public GameObject keyHintsBottom;

	public GameObject hintUp;

	public GameObject top;

	public WinWindow3D winWin3D;

	public Text time;

	public Text speed;

	public Text bestTime;

	public Text[] targets;

	public GameObject controls;

	public GameObject leftMControls;

	public GameObject rightMControls;

	public GameObject imgCont;

	public GameObject img2Cont;

	private bool opened;

	private float pw;

	private PauseMenu pm;

	private float winh;

	private Controls conScript;

	private RectTransform keyHintsRT;

	private RectTransform keyHintsBottomRT;

	private RectTransform hintTopRT;

	private RectTransform topRT;

	private GameObject curWind;

	public InGameUI()
	{
	}

	public void setTime(float t)
	{
		this.time.text = Globals.fframesToTime(t);
	}

	public void setSpeed(float v)
	{
		this.speed.text = v.ToString("F2");
	}

	public void showKeyHints()
	{
		if (this.keyHintsRT == null)
		{
			this.keyHintsRT = this.keyHints.GetComponent<RectTransform>();
		}
		// A hide tween still running would move the hints on and switch them off at its end.
		LeanTween.cancel(this.keyHints);
		this.keyHints.SetActive(true);
		// x = -5 is the shown position; hideKeyHints slides the hints to -100 over 0.3 s and then
		// deactivates them.
		this.keyHintsRT.anchoredPosition = new Vector2(-5f, this.keyHintsRT.anchoredPosition.y);
	}

	public void hideKeyHints()
	{
		if (this.keyHintsRT == null)
		{
			this.keyHintsRT = this.keyHints.GetComponent<RectTransform>();
		}
		// Hints that are already hidden start no tween, so onCompleteHintsTween does not run
		// again.
		if (!this.keyHints.activeSelf)
		{
			return;
		}
		LeanTween.value(this.keyHints, -5f, -100f, 0.3f).setOnUpdate(new Action<float>(this.onUpdateHintsTween)).setOnComplete(new Action(this.onCompleteHintsTween)).setEase(LeanTweenType.easeInCirc).setUseEstimatedTime(true);
	}

	private void onUpdateHintsTween(float v)
	{
		this.keyHintsRT.anchoredPosition = new Vector2(v, this.keyHintsRT.anchoredPosition.y);
	}

	private void onCompleteHintsTween()
	{
		this.keyHints.SetActive(false);
	}

	public void showKeyHintsBottom(bool win = false)
	{
		// win chooses which of the two image containers is visible, and the other one is switched
		// off.
		this.imgCont.SetActive(!win);
		this.img2Cont.SetActive(win);
		// The RectTransform is fetched on every call, so this method needs no null check, unlike
		// the other panels.
		this.keyHintsBottomRT = this.keyHintsBottom.GetComponent<RectTransform>();
		this.keyHintsBottom.SetActive(true);
		// The panel starts 42 units below its rest spot and eases up to y = 0 in 0.3 s.
		this.keyHintsBottomRT.anchoredPosition = new Vector2(0f, -42f);
		LeanTween.value(this.keyHintsBottom, -42f, 0f, 0.3f).setOnUpdate(new Action<float>(this.onUpdateHintsBottomTween)).setEase(LeanTweenType.easeOutCirc).setUseEstimatedTime(true);
	}

	private void onUpdateHintsBottomTween(float v)
	{
		this.keyHintsBottomRT.anchoredPosition = new Vector2(0f, v);
	}

	public void hideKeyHintsBottom()
	{
		this.keyHintsBottom.SetActive(false);
	}

	public void showHintTop(int type = 0)
	{
		// Any type other than 0 or 1 leaves the previous text in place.
		Text hintText = this.hintUp.GetComponentInChildren<Text>();
		if (type == 0)
		{
			hintText.text = "New paint unlocked!";
		}
		if (type == 1)
		{
			hintText.text = "New body kit unlocked!";
		}
		this.hintTopRT = this.hintUp.GetComponent<RectTransform>();
		this.hintUp.SetActive(true);
		this.hintTopRT.anchoredPosition = new Vector2(0f, 45f);
		LeanTween.value(this.hintUp, 45f, 0f, 0.3f).setOnUpdate(new Action<float>(this.onUpdateHintTopTween)).setEase(LeanTweenType.easeOutCirc).setUseEstimatedTime(true);
		// Only the paint notice hides itself after 5 s; the body kit notice stays until
		// hideHintTop is called, so a paint notice's pending hide is dropped first.
		base.CancelInvoke("hideHintTop");
		if (type == 0)
		{
			base.Invoke("hideHintTop", 5f);
		}
	}

	private void onUpdateHintTopTween(float v)
	{
		this.hintTopRT.anchoredPosition = new Vector2(0f, v);
	}

	public void hideHintTop()
	{
		this.hintUp.SetActive(false);
	}

	public void showTop()
	{
		// Nothing is scheduled when getLevelStars, called with these arguments, reports fewer than
		// 3 stars.
		if (Globals.getLevelStars(-1, -1f, false) < 3)
		{
			return;
		}
		// Cancelling first drops any earlier delayed call, so repeated calls lead to a single
		// showTopA, 2 s after the last call.
		LeanTween.cancel(this.top);
		LeanTween.delayedCall(this.top, 2f, new Action(this.showTopA));
	}

	private void showTopA()
	{
		this.top.SetActive(true);
		// Clears any slide still running on top before the new slide starts.
		LeanTween.cancel(this.top);
		if (this.topRT == null)
		{
			this.topRT = this.top.GetComponent<RectTransform>();
		}
		// The panel slides in from x = 146 to x = 0. hideTop with force false runs the reverse and
		// deactivates the panel at the end.
		this.topRT.anchoredPosition = new Vector2(146f, this.topRT.anchoredPosition.y);
		LeanTween.value(this.top, 146f, 0f, 0.3f).setOnUpdate(new Action<float>(this.onUpdateTopTween)).setEase(LeanTweenType.easeOutCirc).setUseEstimatedTime(true);
	}

	private void onUpdateTopTween(float v)
	{
		this.topRT.anchoredPosition = new Vector2(v, this.topRT.anchoredPosition.y);
	}

	public void hideTop(bool force = true)
	{
		// A pending delayed show is stopped even when the panel is inactive, so a scheduled
		// showTopA cannot bring it back.
		LeanTween.cancel(this.top);
		if (!this.top.activeSelf)
		{
			return;
		}
		if (force)
		{
			this.top.SetActive(false);
		}
		else
		{
			if (this.topRT == null)
			{
				this.topRT = this.top.GetComponent<RectTransform>();
			}
			LeanTween.value(this.top, 0f, 146f, 0.3f).setOnUpdate(new Action<float>(this.onUpdateTopTween)).setOnComplete(new Action(this.onCompleteTopTween)).setEase(LeanTweenType.easeInCirc).setUseEstimatedTime(true);
		}
	}

	private void onCompleteTopTween()
	{
		this.top.SetActive(false);
	}

	public void onShow()
	{
		// Any open window is closed at once. targets[0] receives times[2], so the targets appear
		// in reverse order of the level's times array.
		this.onHide();
		this.targets[0].text = Globals.levels[Globals.cLevel].times[2];
		this.targets[1].text = Globals.levels[Globals.cLevel].times[1];
		this.targets[2].text = Globals.levels[Globals.cLevel].times[0];
		this.updateBestTime();
		// The win window compares the next race time against this stored best.
		this.winWin3D.setOldTime(Globals.getLevelTime(string.Empty));
	}

	public void updateBestTime()
	{
		this.bestTime.text = "Best: " + Globals.fframesToTime(Globals.getLevelTime(string.Empty));
	}

	public void onHide()
	{
		this.hideWindow(false);
	}

	private void showControls()
	{
		// The scene is paused before the window opens.
		Globals.game.scene.pause();
		this.showWindow(this.controls);
		this.conScript.startAnim();
	}

	public void hideControls()
	{
		this.conScript.stopAnim();
		// The window closes 0.2 s after the scene is told to resume.
		this.hideWindow(true);
		Globals.game.scene.resume();
	}

	private void showWindow(GameObject sp)
	{
		// Only one window is shown at a time, and the previous one is switched off without
		// animation.
		if (this.curWind != null)
		{
			this.curWind.SetActive(false);
		}
		sp.SetActive(true);
		this.winh = sp.GetComponent<RectTransform>().rect.height;
		// The window is placed one window height above the top edge, centred horizontally, then
		// moved to mid-screen in 0.5 s. For a screen 1080 high and a window 300 high, it starts at
		// y = 1380 and ends at y = 540.
		sp.transform.position = new Vector3(0.5f * (float)Screen.width, (float)Screen.height + this.winh, 0f);
		iTween.MoveTo(sp, iTween.Hash(new object[]
		{
			"y",
			(float)Screen.height * 0.5f,
			"easeType",
			"easeOutExpo",
			"time",
			0.5,
			"ignoretimescale",
			true
		}));
		this.curWind = sp;
	}

	public void hideWindow(bool wait = true)
	{
		if (this.curWind != null)
		{
			if (wait)
			{
				// hideWindowFin closes whatever curWind holds when the delay ends.
				base.Invoke("hideWindowFin", 0.2f);
			}
			else
			{
				this.hideWindowFin();
			}
		}
	}

	private void hideWindowFin()
	{
		if (this.curWind != null)
		{
			this.curWind.SetActive(false);
			this.curWind = null;
		}
	}

	public void showWin()
	{
	}

	public void spaceSignal()
	{
		// Only the controls window reacts to space; any other window ignores it.
		if (this.curWind == this.controls)
		{
			this.hideControls();
		}
	}

	public void backSignal()
	{
		if (this.curWind == this.controls)
		{
			this.hideControls();
		}
	}

	public void setGamepadUsing()
	{
		// Gamepad images are used only when gamepad input is enabled and a gamepad is present;
		// otherwise keyboard images are used.
		if (Inputs.gamepadEnabled && Gui3D.haveGamepad)
		{
			this.keyHints.GetComponent<KeyHintsInGame>().switchToGamepad();
		}
		else
		{
			this.keyHints.GetComponent<KeyHintsInGame>().switchToKeyboard();
		}
	}

	private void Start()
	{
		this.conScript = this.controls.GetComponent<Controls>();
		// hintUp and both side control sets start hidden.
		this.hintUp.SetActive(false);
		this.leftMControls.SetActive(false);
		this.rightMControls.SetActive(false);
	}

	private void Update()
	{
	}
}
