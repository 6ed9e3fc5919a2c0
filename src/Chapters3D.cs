/*
 * Keeps track of which chapter tile has keyboard or gamepad focus in a grid of nx × ny tiles and
 * moves that focus on navigate calls. Focus can also pass to a separate garage button and come
 * back from it. After each move it writes the chosen index to Globals.chapter. In the Globals.dv
 * mode the grid moves by different rules, and tiles 2 and 3 show the demo text.
 */
using UnityEngine;

public class Chapters3D : MonoBehaviour {

    public LevelsGrid3D levelsGrid;
    public Chapter3DItem[] chapters;
	private int selInd = 0;
    private bool showingOff;
    private Welcome3DItem garageBtn;
    private int nx = 2;
    private int ny = 2;

    /// <summary>
    /// True while the garage button holds focus instead of a chapter. In that state navigate only
    /// reacts to dir 1.
    /// </summary>
    internal bool garageSelected;

    public void keyMode()
    {
		chapters[selInd].select();
	}

	public void mouseMode() {
		for (int i = 0; i < chapters.Length; i++) {
			chapters[i].deselect();
		}
	}

    /// <summary>
    /// Changes only the stored index. It does not select any tile or update Globals.chapter.
    /// </summary>
    public void forceNavigate(int ind) {
        selInd = ind;
    }

    public void navigate(int dir)
    {
        if (showingOff)
        {
            return;
        }
        // dir 1 hands focus back to the chapter that had it before the garage was chosen. Every
        // other direction is ignored.
        if (garageSelected)
        {
            if (dir == 1)
            {
                garageSelected = false;
                garageBtn.deselect();
                chapters[selInd].select();
            }
            return;
        }
        int ind = selInd;
        // In this branch dir 3 adds one and dir 1 subtracts one, while dir 0 and dir 2 move by a
        // whole row of nx.
        if (Globals.dv)
        {
            if (dir == 3)
            {
                ind++;
                // With nx = 2, index 2 or 4 means stepping +1 from tile 1 or tile 3, the last tile
                // of a row. That move goes to the garage instead.
                if (ind == 2 || ind == 4)
                {
                    chapters[selInd].deselect();
                    garageBtn.select();
                    garageSelected = true;
                    return;
                }
            }
            if (dir == 1)
            {
                ind--;
                // Stops a -1 step from tile 2 from reaching tile 1.
                if (ind == 1) return;
            }
            if (dir == 0)
            {
                ind += nx;
                if (ind >= nx * ny) return;
            }
            if (dir == 2)
            {
                ind -= nx;
            }
            if (ind < 0) return;
        }
        else
        {
            // Here dir 0 and dir 2 move by one and dir 1 and dir 3 move by a row. For example,
            // from tile 1, dir 0 gives 2, which lies in another row, so focus stays on tile 1.
            if (dir == 0)
            {
                ind++;
            }
            if (dir == 1)
            {
                ind -= nx;
            }
            if (dir == 2)
            {
                ind--;
            }
            if (dir == 3)
            {
                ind += nx;
            }
            // Off-grid moves, and left or right past a row's end, keep the current chapter; only
            // dir 3 passes focus to the garage button.
            if (ind < 0 || ind >= nx * ny || (dir % 2 == 0 && ind / nx != selInd / nx))
            {
                ind = selInd;
                if (dir == 3)
                {
                    chapters[selInd].deselect();
                    garageBtn.select();
                    garageSelected = true;
                    return;
                }
            }
        }
        // Reached only when the move is valid. The old tile is deselected first so that the static
        // selection in Chapter3DItem ends up on the new tile.
        chapters[selInd].deselect();
        chapters[ind].select();
        selInd = ind;
        Globals.chapter = selInd;
    }

    public void pickChapter(int ind)
    {
        Globals.chapter = ind;
        levelsGrid.deselect(false);
    }

    public bool isSelectedAvailable()
    {
        return chapters[selInd].available;
    }

    public void showOff()
    {
        for (int i = 0; i < chapters.Length; i++)
        {
            // Each tile waits 0.05 s longer than the one before, so the tiles drop in one after
            // another.
            chapters[i].showOff(i * 0.05f);
        }
        if (Globals.dv)
        {
            chapters[2].setDemoText();
            chapters[3].setDemoText();
        }
    }

    public void form()
    {
        for (int i = 0; i < chapters.Length; i++)
        {
            chapters[i].form();
        }
        if (Globals.dv)
        {
            chapters[2].setDemoText();
            chapters[3].setDemoText();
        }
    }

    // Use this for initialization
    void Start () {
        // Focus starts on the chapter stored in Globals.chapter and is highlighted at once.
        garageBtn = Globals.game.gui.garageBtn.GetComponent<Welcome3DItem>();
        selInd = Globals.chapter;
        keyMode();
    }
    
    // Update is called once per frame
    void Update () {
	
	}
}
