/*
 * Fills the level info panel for Globals.cLevel: icon, best time, three stars plus an optional cup
 * slot, and the locked state. SlowInit runs once; it loads the icons from Resources and publishes
 * the instance as single before the first updateData. The hover methods replace the best-time text
 * with a star's required time.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPanel : MonoBehaviour {

	public static LevelPanel single;

	public Sprite emptyStar;
	public Sprite fullStar;
	public Sprite emptyCup;
	public Sprite fullCup;
	public Image[] stars;
	public Text bestTime;
	public Image icon;
	private Sprite noicon;
	public GameObject lockIcon;
	public Button playButton;

	/// <summary>
	/// Indexed by the number parsed from each sprite name; only indices 0 to 24 have slots.
	/// </summary>
	private Sprite[] icons = new Sprite[25];

	private bool locked;
	private bool inited;


	public void updateData() {
		// Levels past the array fall back to noicon.
		if (icons.Length > Globals.cLevel) {
			icon.sprite = icons[Globals.cLevel];
		} else {
			icon.sprite = noicon;
		}
		showBestTime();
		// ns counts earned stars; slot 3 is the cup, so ns = 4 fills all four.
		int ns = Globals.getLevelStars(-1);
		for (int i = 0; i < 4; i++) {
			if (i < ns) {
				stars[i].sprite = (i == 3) ? fullCup : fullStar;
			} else {
				stars[i].sprite = (i == 3) ? emptyCup : emptyStar;
			}
		}
		// The cup slot shows when Globals.cupEnabled is set or when all four are earned.
		if (Globals.cupEnabled) {
			enableCup();
		} else {
			if (ns == 4) {
				enableCup();
			} else {
				disableCup();
			}	
		}
		check();
	}

	public void check() {
		locked = !Globals.getLevelAvailability(-1);
		lockIcon.SetActive(locked);
		if (locked) {
			playButton.interactable = false;
			icon.color = new Color(1, 1, 1, 0.5f);
			// Overwrites the text set by showBestTime, so a locked panel shows the unlock
			// requirement instead.
			bestTime.text = "Stars to unlock: " + Globals.getLevelUnlockStars(-1);
		} else {
			playButton.interactable = true;
			icon.color = new Color(1, 1, 1, 1);
		}
	}

	public void showBestTime() {
		bestTime.text = "Best time:   " + Globals.fframesToTime(Globals.getLevelTime(""));
	}

	public void showOneStarTime() {
		showStarsTime(1);
	}
	public void showTwoStarsTime() {
		showStarsTime(2);
	}
	public void showThreeStarsTime() {
		showStarsTime(3);
	}

	public void showCupTime() {
		showStarsTime(4);
	}

	private void showStarsTime(int v) {
		// A locked panel keeps its unlock message on hover.
		if (locked) {
			return;
		}
		if (v == 4) {
			bestTime.text = "Get 3 stars with cockpit camera";
		} else {
			// times is 0-based, so v stars read times[v - 1]; e.g. v = 2 shows "2 stars:  "
			// followed by times[1].
			bestTime.text = v + " star" + (v != 1 ? "s" : "") + ":  " + Globals.levels[Globals.cLevel].times[v - 1];
		}
	}

	public void enableCup() {
		// An active cup slot means the layout is already set, so repeat calls do nothing.
		if (stars[3].gameObject.activeSelf) {
			return;
		}
		stars[3].gameObject.SetActive(true);
		Vector3 pos;
		for (int i = 0;  i < 4; i++) {
			pos = stars[i].transform.localPosition;
			// Four slots spaced 50 apart around zero: x = -75, -25, 25, 75.
			pos.x = -75 + i * 50;
			stars[i].transform.localPosition = pos;
		}
	}

	public void disableCup() {
		if (!stars[3].gameObject.activeSelf) {
			return;
		}
		stars[3].gameObject.SetActive(false);
		Vector3 pos;
		for (int i = 0;  i < 4; i++) {
			pos = stars[i].transform.localPosition;
			// x = -50, 0, 50 centres the three stars; the hidden slot 3 moves to 100.
			pos.x = -50 + i * 50;
			stars[i].transform.localPosition = pos;
		}
	}

	public void SlowInit() {
		if (inited) {
			return;
		}
		inited = true;
		single = this;

		//load level icons
		Sprite[] ss = Resources.LoadAll<Sprite>("LevelIcons");
		foreach (Sprite s in ss) {
			if (s.name == "NoIcon") {
				noicon = s;
			} else {
				// Characters from index 5 on must parse as an int below 25; e.g. a suffix of "7"
				// goes into icons[7]. Otherwise Parse or the array index throws.
				icons[int.Parse(s.name.Substring(5))] = s;
			}
		}
		// After the icons, which updateData shows; the cup is hidden first so updateData can show it.
		disableCup();
		updateData();
	}


	private void Update() {
	
	}
}
