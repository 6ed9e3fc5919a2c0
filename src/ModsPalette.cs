/*
 * Builds one ModSwatchItem per mod icon in a row along z and moves the shared selection among
 * them. init runs from Start or the first select, whichever comes first, and makes the first
 * swatch selItem without painting it selected. navigate returns true when focus should leave the
 * palette.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ModsPalette : MonoBehaviour
{
	private void Start()
	{
		if (this.msiList.Count == 0)
		{
			this.init();
		}
	}

	private void init()
	{
		this.n = this.modsIcons.Length;
		for (int i = 0; i < this.n; i++)
		{
			GameObject go = UnityEngine.Object.Instantiate<GameObject>(this.swatchPrefab);
			go.transform.SetParent(base.transform);
			// Centres the row: with 3 swatches and gap 0.5 they sit at z -0.5, 0 and 0.5.
			go.transform.localPosition = new Vector3(0f, 0f, this.gap * i - 0.5f * this.n * this.gap + 0.5f * this.gap);
			go.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			ModSwatchItem msi = go.GetComponent<ModSwatchItem>();
			msi.assignMod(this.modsIcons[i], i);
			this.msiList.Add(msi);
		}
		ModSwatchItem.selItem = this.msiList[0];
	}

	internal bool navigate(int dir)
	{
		int targ = 0;
		if (ModSwatchItem.selItem != null)
		{
			targ = ModSwatchItem.selItem.index;
		}
		if (dir == 0)
		{
			targ++;
		}
		// dir 1 always hands focus back, dir 2 only when stepping below the first swatch. Stepping
		// onto a locked swatch shows an unlock hint and keeps the current selection.
		if (dir == 1)
		{
			return true;
		}
		if (dir == 2)
		{
			targ--;
		}
		if (targ < 0 || targ >= this.n)
		{
			if (dir == 2)
			{
				return true;
			}
		}
		else if (this.msiList[targ].locked)
		{
			Globals.game.gui.showUnlockHint(1);
		}
		else
		{
			this.msiList[targ].select();
		}
		return false;
	}

	internal void updateUnlocks()
	{
		foreach (ModSwatchItem modSwatchItem in this.msiList)
		{
			modSwatchItem.updateLock();
		}
	}

	internal void select(int ind = -1)
	{
		if (this.msiList.Count == 0)
		{
			this.init();
		}
		if (ind != -1)
		{
			this.msiList[ind].select();
		}
		else if (ModSwatchItem.selItem != null)
		{
			ModSwatchItem.selItem.select();
		}
	}

	internal void deselect()
	{
		if (ModSwatchItem.selItem != null)
		{
			ModSwatchItem.selItem.deselect();
		}
	}

	public GameObject swatchPrefab;

	public GameObject[] modsIcons;

	private int n;

	public float gap = 0.5f;

	private List<ModSwatchItem> msiList = new List<ModSwatchItem>();
}
