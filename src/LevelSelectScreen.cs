/*
 * Runs the level-select screen. It wires up the LevelSelect, LevelPanel and Credits components of
 * its child objects on first use, recolours for chapter 2, and switches between the level view and
 * the credits. SlowInit initialises the grid and then the panel, and updateData calls it first, so
 * the grid refresh finds LevelPanel.single set.
 */
using UnityEngine;

public class LevelSelectScreen : MonoBehaviour {
    public GameObject levelPanel;
    public GameObject levelsGrid;
    public GameObject credits;

    public GameObject chapter2Color;


    private LevelSelect levelsGridScript;
	private LevelPanel levelPanelScript;
    private Credits creditsScript;

	private bool inited;


	public void updateData() {
		if (!inited) {
			SlowInit();
		}
		if (Globals.chapter == 2) {
	        chapter2Color.SetActive(true);
		} else {
	        chapter2Color.SetActive(false);
		}
		levelsGridScript.updateData();
	}

	public void showCredits() {
        levelPanel.SetActive(false);
        levelsGrid.SetActive(false);
        credits.SetActive(true);
        creditsScript.go();
    }

    public void hideCredits() {
        levelPanel.SetActive(true);
        levelsGrid.SetActive(true);
        credits.SetActive(false);
    }

	/// <summary>
	/// A single input moves the screen on: with the credits open it steps them, or closes them once
	/// finished; otherwise it starts the level.
	/// </summary>
	public void spaceSignal() {
        if (credits.activeSelf) {
            if (creditsScript.finished) {
                hideCredits();
            } else {
                creditsScript.next();
            }
        } else {
            Globals.game.startLevel();
        }
    }

	public void SlowInit() {
		if (inited) {
			return;
		}
		inited = true;
		levelsGridScript = levelsGrid.GetComponent<LevelSelect>();
		levelsGridScript.SlowInit();
		levelPanelScript = levelPanel.GetComponent<LevelPanel>();
		levelPanelScript.SlowInit();
		creditsScript = credits.GetComponent<Credits>();
	}
}
