/*
 * Represents one level button in a level list. init caches the Toggle, its target image and the
 * AudioSource on the object named "_Gui". check then sets the button sprite from the level's
 * availability and stars, and turns the toggle on for the current level. Clicking a toggle that is
 * on makes this level current, plays a click and refreshes LevelPanel.single.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour
{
	public Texture2D handCursor;

	private Vector2 hotPoint = new Vector2(6f, 0f);

	public Image[] stars = new Image[3];

	public Text cap;

	public Sprite empty;

	public Sprite full;

	public Toggle tg;

	public Sprite normal;

	public Sprite off;

	public Sprite gold;

	private Image target;

	private AudioSource asc;

	public int ind;

	public LevelItem()
	{
	}

	public void init(int index)
	{
		this.tg = base.GetComponent<Toggle>();
		this.asc = GameObject.Find("_Gui").GetComponent<AudioSource>();
		this.target = this.tg.targetGraphic as Image;
		this.ind = index;
		this.check();
	}

	/// <summary>The level of this item in the chapter GuiNew chose (1-based; the 3D menu's 0 counts as chapter 1).</summary>
	private int level
	{
		// For ind 2, chapter 3 and 10 levels per chapter, the level is 22; chapter 0 or 1 gives 2.
		get { return this.ind + Mathf.Max(Globals.chapter - 1, 0) * Globals.levelsInChapter; }
	}

	public void check()
	{
		if (Globals.getLevelAvailability(this.level))
		{
			this.enable();
		}
		else
		{
			this.disable();
		}
		this.setStars(Globals.getLevelStars(this.level, -1f, false));
		if (Globals.cLevel == this.level && !this.tg.isOn)
		{
			this.tg.isOn = true;
		}
	}

	public void disable()
	{
		this.target.sprite = this.off;
	}

	public void enable()
	{
		this.target.sprite = this.normal;
	}

	public void mouseEnter()
	{
		Cursor.SetCursor(this.handCursor, this.hotPoint, CursorMode.Auto);
	}

	public void mouseExit()
	{
		Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
	}

	private void setStars(int v)
	{
		for (int i = 0; i < 3; i++)
		{
			if (i < v)
			{
				this.stars[i].sprite = this.full;
			}
			else
			{
				this.stars[i].sprite = this.empty;
			}
		}
		// A disabled button keeps its off sprite; otherwise a value of 4 gives the gold sprite.
		// The star loop only fills three images, so a value of 4 shows three full stars.
		if (this.target.sprite != this.off)
		{
			if (v == 4)
			{
				this.target.sprite = this.gold;
			}
			else
			{
				this.target.sprite = this.normal;
			}
		}
	}

	public void onClick()
	{
		if (this.asc != null && this.tg != null && this.tg.isOn)
		{
			Globals.cLevel = this.level;
			this.asc.PlayOneShot(this.asc.clip);
			if (LevelPanel.single != null)
			{
				LevelPanel.single.updateData();
			}
		}
	}

	private void Update()
	{
	}
}
