/*
 * Lays out a grid of level tiles, 4 by 3 or 3 by 1 when mode is 1, maps each slot to a level
 * through the chapter, and runs selection: the chosen tile is hidden, the enlarged panel li3DSel
 * takes its spot, neighbours are pushed aside and the camera pivot swings. showOff spins every
 * tile and blocks input until afterShowOff runs 0.7 s later or rudeShowOffSkiping ends it early;
 * confirm blocks input until startLevel runs. Init must run first, since every loop indexes items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelsGrid3D : MonoBehaviour
{
	public void Init()
	{
		if (this.mode == 1)
		{
			this.nx = 3;
			this.ny = 1;
		}
		// Spans run between outer tile centres; 4 by 3 with gap 4.5 gives 13.5 by 9, halved to
		// 6.75 and 4.5 for centring.
		float width = (float)(this.nx - 1) * this.gap;
		float height = (float)(this.ny - 1) * this.gap;
		float halfWidth = 0.5f * width;
		float halfHeight = 0.5f * height;
		for (int i = 0; i < this.ny; i++)
		{
			for (int j = 0; j < this.nx; j++)
			{
				int slot = i * this.nx + j;
				GameObject tile = UnityEngine.Object.Instantiate<GameObject>(this.levelItem);
				tile.transform.SetParent(base.transform);
				// Rows step down in y and columns along z, so row 1, column 2 sits at (0, -4.5,
				// 9).
				tile.transform.localPosition = new Vector3(0f, -(float)i * this.gap, (float)j * this.gap);
				tile.GetComponent<LevelItem3D>().SlowInit(slot + 1, j, i);
				this.items.Add(tile);
			}
		}
		// Raising by half the height centres the grid vertically; only mode 0 also shifts z to
		// centre it across.
		this.pos = new Vector3(0f, halfHeight, base.transform.localPosition.z);
		if (this.mode == 0)
		{
			this.pos.z = this.pos.z - halfWidth;
		}
		base.transform.localPosition = this.pos;
		// Arrows sit 4 units past the outer tile centres on either side.
		this.arrowLeft.transform.localPosition = new Vector3(0f, 0f, -halfWidth - 4f);
		this.arrowRight.transform.localPosition = new Vector3(0f, 0f, halfWidth + 4f);
		this.li3DSel.SlowInit();
		for (int k = 0; k < this.lines.Length; k++)
		{
			this.lines[k].SetActive(false);
		}
	}

	public void pageLeft()
	{
		// Only pages 0 and 1 exist; stepping past either end restores the page and does nothing
		// else.
		this.page--;
		if (this.page < 0)
		{
			this.page = 0;
		}
		else
		{
			this.updPage();
			// Flips the arrow about x from 0 to 180 over half a second, ignoring time scale;
			// iTween calls the handlers by name.
			iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
			{
				"from",
				0,
				"to",
				180,
				"onupdate",
				"onUpdateLeftTween",
				"oncomplete",
				"onCompleteTween",
				"easeType",
				"easeInOutSine",
				"time",
				0.5f,
				"ignoretimescale",
				true
			}));
		}
	}

	public void pageRight()
	{
		this.page++;
		if (this.page > 1)
		{
			this.page = 1;
		}
		else
		{
			this.updPage();
			iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
			{
				"from",
				0,
				"to",
				180,
				"onupdate",
				"onUpdateRightTween",
				"oncomplete",
				"onCompleteTween",
				"easeType",
				"easeInOutSine",
				"time",
				0.5f,
				"ignoretimescale",
				true
			}));
		}
	}

	private void onUpdateLeftTween(float v)
	{
		this.rot.eulerAngles = new Vector3(v, 270f, 0f);
		this.arrowLeft.transform.localRotation = this.rot;
	}

	private void onUpdateRightTween(float v)
	{
		this.rot.eulerAngles = new Vector3(v, 90f, 0f);
		this.arrowRight.transform.localRotation = this.rot;
	}

	private void updPage()
	{
		Debug.Log("UPD PAGE " + this.page + "," + this.ppage);
		// An unchanged page returns early, so repeated calls do not re-spin the tiles.
		if (this.ppage == this.page)
		{
			return;
		}
		this.deselect(true);
		// selInd is 1-based and counts on from earlier pages; this is its 0-based slot.
		int slot = (this.selInd - 1) % (this.nx * this.ny);
		// After a full deselect selInd is -1, the remainder is negative, and no tile is
		// reselected.
		bool slotOnGrid = false;
		for (int i = 0; i < this.ny; i++)
		{
			for (int j = 0; j < this.nx; j++)
			{
				int gridSlot = i * this.nx + j;
				LevelItem3D component = this.items[gridSlot].GetComponent<LevelItem3D>();
				// Page 1 labels start at nx * ny + 1, so 13 to 24 on the 4 by 3 grid.
				component.changeInd(this.page * this.ny * this.nx + gridSlot + 1);
				if (gridSlot == slot)
				{
					slotOnGrid = true;
				}
			}
		}
		this.ppage = this.page;
		if (slotOnGrid)
		{
			this.select(this.items[slot]);
		}
	}

	public void scroll(float v)
	{
		this.setScrollTo(this.pos.y + v);
	}

	public void setScrollTo(float v)
	{
		this.pos.y = v;
		// Clamps y between one gap and ny - 2 gaps; with ny 3 both bounds are 4.5, so the grid
		// stays put.
		if (this.pos.y < this.gap)
		{
			this.pos.y = this.gap;
		}
		if (this.pos.y > (float)(this.ny - 2) * this.gap)
		{
			this.pos.y = (float)(this.ny - 2) * this.gap;
		}
		base.transform.localPosition = this.pos;
	}

	internal void showOff()
	{
		this.checkIsleBtn();
		this.deselect(false);
		for (int i = 0; i < this.ny; i++)
		{
			for (int j = 0; j < this.nx; j++)
			{
				int slot = i * this.nx + j;
				LevelItem3D component = this.items[slot].GetComponent<LevelItem3D>();
				// trueInd is set before changeInd, because changeInd forms the tile from it.
				component.trueInd = this.getTrueInd(slot);
				component.changeInd(slot + 1);
			}
		}
		this.li3DSel.form();
		this.showingOff = true;
		// A deselect before this fires cancels it, leaving showingOff true.
		base.Invoke("afterShowOff", 0.7f);
	}

	private int getTrueInd(int ind)
	{
		// Mode 0 gives chapter * levelsInChapter + slot; mode 1 gives 48 + chapter * 3 + slot, or
		// 24 + chapter * 3 + slot with Globals.dv, so chapter 2, slot 1 in mode 1 gives 55.
		int trueInd = Globals.chapter * Globals.levelsInChapter + ind;
		if (this.mode == 1)
		{
			trueInd = 48 + Globals.chapter * 3 + ind;
		}
		if (this.mode == 1 && Globals.dv)
		{
			trueInd = 24 + Globals.chapter * 3 + ind;
		}
		return trueInd;
	}

	public void rudeShowOffSkiping()
	{
		for (int i = 0; i < this.ny; i++)
		{
			for (int j = 0; j < this.nx; j++)
			{
				int slot = i * this.nx + j;
				LevelItem3D component = this.items[slot].GetComponent<LevelItem3D>();
				// Ends each spin at once so pending labels are written before selection is
				// restored.
				component.stopChanging();
			}
		}
		this.afterShowOff();
	}

	private void afterShowOff()
	{
		this.showingOff = false;
		this.selectInd(-1);
	}

	public void form()
	{
		this.checkIsleBtn();
		for (int i = 0; i < this.ny; i++)
		{
			for (int j = 0; j < this.nx; j++)
			{
				int slot = i * this.nx + j;
				LevelItem3D component = this.items[slot].GetComponent<LevelItem3D>();
				component.trueInd = this.getTrueInd(slot);
				component.form();
			}
		}
		this.li3DSel.form();
	}

	private void checkIsleBtn()
	{
		if (this.isleBtn != null)
		{
			// The isle button unlocks once the level at chapter * 12 + 11 has any stars.
			if (Globals.getLevelStars(Globals.chapter * 12 + 11, -1f, false) > 0)
			{
				this.isleBtn.unlockIt();
			}
			else
			{
				this.isleBtn.lockIt();
			}
		}
	}

	private void camTweenTo(float vx, float t = 0.4f)
	{
		iTween.Stop(base.gameObject);
		// Folds the yaw into -180..180 so the tween takes the short way; 350 becomes -10.
		float yaw = this.camRot.eulerAngles.y;
		if (yaw > 180f)
		{
			yaw -= 360f;
		}
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"from",
			yaw,
			"to",
			vx,
			"onupdate",
			"onUpdateXTween",
			"oncomplete",
			"onCompleteTween",
			"easeType",
			"easeInOutSine",
			"time",
			t,
			"ignoretimescale",
			true
		}));
	}

	private void onUpdateXTween(float vx)
	{
		this.camRot.eulerAngles = new Vector3(0f, vx, 0f);
		this.camPivot.localRotation = this.camRot;
	}

	public void deselect(bool fake = false)
	{
		if (!fake)
		{
			// A fake deselect keeps selInd so updPage can reselect the same slot on the new page.
			this.selInd = -1;
		}
		if (this.prev != null)
		{
			this.prev.SetActive(true);
		}
		this.li3DSel.gameObject.SetActive(false);
		for (int i = 0; i < this.ny; i++)
		{
			for (int j = 0; j < this.nx; j++)
			{
				int slot = i * this.nx + j;
				this.items[slot].GetComponent<LevelItem3D>().back();
			}
		}
		this.camTweenTo(0f, 0.4f);
		for (int k = 0; k < this.lines.Length; k++)
		{
			this.lines[k].SetActive(false);
		}
		base.CancelInvoke("afterShowOff");
	}

	internal void cancelCamInvoke()
	{
		base.CancelInvoke("afterShowOff");
	}

	public void keyMode()
	{
		this.selectInd(-1);
	}

	public void mouseMode()
	{
	}

	public void navigate(int dir)
	{
		// Input is ignored while tiles spin or a level is starting.
		if (this.showingOff || this.starting)
		{
			return;
		}
		// While the isle button holds focus only dir 2 acts, handing focus back to the grid.
		if (this.isleBtn != null && this.isleBtn.isSelected)
		{
			if (dir == 2)
			{
				this.isleBtn.deselect();
				this.select(null);
			}
			return;
		}
		// selInd is 1-based while slot is 0-based.
		int slot = this.selInd - 1;
		if (dir == 0)
		{
			slot++;
			// dir 0 and 2 step one slot forward or back, 1 and 3 one row up or down. Stepping
			// forward from a tile numbered by a multiple of 4 gives a slot that is a multiple of
			// 4, so from tile 8 focus moves to the isle button.
			if (this.isleBtn != null && !this.isleBtn.isLocked && slot % 4 == 0)
			{
				this.isleBtn.select();
				this.deselect(true);
				// select(null) indexes items with selInd directly, so storing the 0-based index
				// returns dir 2 to the same tile: from tile 4, selInd becomes 3 and items[3] is
				// tile 4.
				this.selInd--;
				return;
			}
		}
		if (dir == 1)
		{
			slot -= this.nx;
		}
		if (dir == 2)
		{
			slot--;
		}
		if (dir == 3)
		{
			slot += this.nx;
		}
		// Off-grid moves keep the current tile: from tile 1, dir 1 gives -4. Sideways steps are
		// not bounded by row, so dir 2 from tile 5 lands on tile 4.
		if (slot < 0 || slot >= this.nx * this.ny)
		{
			slot = this.selInd - 1;
		}
		this.selectInd(slot);
	}

	public void selectInd(int ind = -1)
	{
		if (this.starting)
		{
			return;
		}
		// With no index, the current level is used when its chapter equals Globals.chapter + 1 and
		// its type equals mode; otherwise the first tile. Indexes past items are ignored.
		if (ind < 0)
		{
			ind = Globals.cLevel;
			LevelData levelData = Globals.getLevelData(ind);
			if (levelData.chapter != Globals.chapter + 1 || levelData.type != this.mode)
			{
				ind = 0;
			}
			else
			{
				ind = levelData.ind - 1;
			}
		}
		if (ind >= this.items.Count)
		{
			return;
		}
		this.select(this.items[ind]);
	}

	internal void confirm()
	{
		// The panel's lock doubles as the availability check.
		if (!this.li3DSel.levelLock.activeSelf && !this.starting)
		{
			Globals.game.prewarmLevel();
			this.starting = true;
			// startLevel runs 0.5 s later while the play button shakes; starting blocks navigation
			// and selection until then.
			base.Invoke("startLevel", 0.5f);
			this.li3DSel.shakePlayBtn();
		}
	}

	private void startLevel()
	{
		this.starting = false;
		Globals.game.startLevel();
	}

	internal void showStarInfo(int s = 0)
	{
		this.showingStar = s;
		this.li3DSel.showStarInfo(s);
	}

	internal void select(GameObject go = null)
	{
		if (this.showingOff || this.starting)
		{
			return;
		}
		if (go == null)
		{
			// With no target, selInd is used directly as an index into items.
			go = this.items[this.selInd];
		}
		// Picking the panel itself confirms the level.
		if (go == this.li3DSel.gameObject)
		{
			this.confirm();
			return;
		}
		if (this.prev != null)
		{
			this.prev.SetActive(true);
		}
		if (!this.li3DSel.gameObject.activeSelf)
		{
			this.li3DSel.gameObject.SetActive(true);
		}
		LevelItem3D component = go.GetComponent<LevelItem3D>();
		this.selInd = component.ind;
		this.li3DSel.gameObject.transform.localPosition = component.origPos;
		// The chosen tile is hidden and kept in prev, so the next selection or deselect shows it
		// again.
		go.SetActive(false);
		this.prev = go;
		for (int i = 0; i < this.lines.Length; i++)
		{
			// Shows the line for the selected tile's row of four and hides the rest: tile 6 gives
			// (6 - 1) / 4 = 1. A line already shown keeps its state; a newly shown one grows along
			// z over half a second.
			if ((float)i == Mathf.Floor((float)((this.selInd - 1) / 4)))
			{
				if (!this.lines[i].activeSelf)
				{
					this.lines[i].SetActive(true);
					this.lines[i].transform.localScale = new Vector3(1f, 1f, 0f);
					LeanTween.scaleZ(this.lines[i], 1f, 0.5f).setUseEstimatedTime(true);
				}
			}
			else
			{
				this.lines[i].SetActive(false);
			}
		}
		if (this.mode == 0)
		{
			// Swings the pivot from 4 degrees at column 0 to -4 at the last column; with nx 4,
			// column 1 gives -4 + 8 * 2 / 3, about 1.33.
			this.camTweenTo(-4f + 8f * (float)(this.nx - component.indX - 1) / (float)(this.nx - 1), 0.4f);
		}
		// cLevel must be set before li3DSel.form, which reads it.
		Globals.cLevel = component.trueInd;
		this.li3DSel.form();
		// Tiles within one row and column of the chosen one are pushed away; all others return
		// home.
		int reach = 1;
		int minX = component.indX - reach;
		int minY = component.indY - reach;
		int maxX = component.indX + reach + 1;
		int maxY = component.indY + reach + 1;
		if (maxX > this.nx)
		{
			maxX = this.nx;
		}
		if (maxY > this.ny)
		{
			maxY = this.ny;
		}
		if (minX < 0)
		{
			minX = 0;
		}
		if (minY < 0)
		{
			minY = 0;
		}
		float push = 0.5f;
		for (int j = 0; j < this.ny; j++)
		{
			for (int k = 0; k < this.nx; k++)
			{
				int slot = j * this.nx + k;
				if (k >= minX && k < maxX && j >= minY && j < maxY && slot != component.ind - 1)
				{
					// Each push points away from the chosen tile, and tiles in its row or column
					// move on one axis only; a diagonal neighbour up and to the left gets
					// off(-0.5, 0.5).
					float offX = reach + 1 - Mathf.Abs(component.indX - k);
					float offY = reach + 1 - Mathf.Abs(component.indY - j);
					if (component.indX > k)
					{
						offX = -offX;
					}
					if (component.indY > j)
					{
						offY = -offY;
					}
					if (k == component.indX)
					{
						offX = 0f;
					}
					if (j == component.indY)
					{
						offY = 0f;
					}
					// y is negated because rows run downward.
					this.items[slot].GetComponent<LevelItem3D>().off(push * offX, -push * offY);
				}
				else
				{
					this.items[slot].GetComponent<LevelItem3D>().back();
				}
			}
		}
		this.Jiggle();
	}

	private void Jiggle()
	{
		// Pops the panel from 0.8 to full size over 0.2 s, scaling y and z only.
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"from",
			0.8,
			"to",
			1,
			"onupdate",
			"onUpdateTween",
			"oncomplete",
			"onCompleteTween",
			"easeType",
			"easeInOutSine",
			"time",
			0.2,
			"ignoretimescale",
			true
		}));
	}

	private void onUpdateTween(float v)
	{
		this.selScale.Set(1f, v, v);
		this.li3DSel.gameObject.transform.localScale = this.selScale;
	}

	private void onCompleteTween()
	{
	}

	private void Start()
	{
		this.Init();
	}

	private void Update()
	{
	}

	public GameObject levelItem;

	public LevelItem3DSelected li3DSel;

	public GameObject arrowLeft;

	public GameObject arrowRight;

	public Transform camPivot;

	/// <summary>
	/// 0 builds the 4 by 3 grid, 1 the 3 by 1 row; it also picks the level mapping and whether the
	/// camera swings.
	/// </summary>
	public int mode;

	public GameObject[] lines;

	private List<GameObject> items = new List<GameObject>();

	private float gap = 4.5f;

	private int nx = 4;

	private int ny = 3;

	private int ppage;

	private int page;

	/// <summary>
	/// 1-based tile number, -1 after a full deselect, or a 0-based index while the isle button
	/// holds focus.
	/// </summary>
	private int selInd = 1;

	private Vector3 pos;

	private Quaternion camRot;

	private Quaternion rot = default(Quaternion);

	private GameObject prev;

	private bool showingOff;

	internal Welcome3DItem isleBtn;

	private Vector3 selScale = default(Vector3);

	private bool starting;

	internal int showingStar;
}
