/*
 * Shows an instanced copy of a mod icon and tints the swatch's material for locked, normal or
 * selected. The static selItem holds the one selected swatch, so selecting another deselects it
 * first. The material is fetched lazily because assignMod can run before Start.
 */
using System;
using UnityEngine;

public class ModSwatchItem : MonoBehaviour
{
	private void Start()
	{
		if (this.mat == null)
		{
			this.init();
		}
	}

	private void init()
	{
		this.mat = base.GetComponentInChildren<MeshRenderer>().material;
	}

	internal void assignMod(GameObject modIcon, int ind)
	{
		GameObject icon = UnityEngine.Object.Instantiate<GameObject>(modIcon);
		icon.transform.SetParent(this.iconPlace);
		icon.transform.localPosition = Vector3.zero;
		icon.transform.localScale = new Vector3(1f, 1f, 1f);
		icon.transform.localEulerAngles = Vector3.zero;
		this.index = ind;
		this.updateLock();
	}

	internal void updateLock()
	{
		if (this.mat == null)
		{
			this.init();
		}
		// Index 0 is never locked; any other unlocks when Globals.isChapterComplete reports true
		// for its index.
		this.locked = (this.index != 0 && !Globals.isChapterComplete(this.index));
		if (this.locked)
		{
			this.mat.SetColor("_Color", ModSwatchItem.lockedColor);
		}
		else
		{
			this.mat.SetColor("_Color", ModSwatchItem.normalColor);
		}
	}

	public void select()
	{
		// Locked swatches ignore select and deselect, so they keep the locked tint.
		if (this.locked)
		{
			return;
		}
		if (this.mat == null)
		{
			this.init();
		}
		if (ModSwatchItem.selItem != null)
		{
			ModSwatchItem.selItem.deselect();
		}
		ModSwatchItem.selItem = this;
		this.isSelected = true;
		this.mat.SetColor("_Color", ModSwatchItem.selectedColor);
		Garage.currentBlock = 1;
	}

	public void deselect()
	{
		if (this.locked)
		{
			return;
		}
		if (this.mat == null)
		{
			this.init();
		}
		// An unselected swatch returns early so hover-out does not repaint it.
		if (!this.isSelected)
		{
			return;
		}
		this.isSelected = false;
		this.mat.SetColor("_Color", ModSwatchItem.normalColor);
	}

	private void OnMouseEnter()
	{
		if (!Gui3D.touchMode)
		{
			this.select();
		}
	}

	private void OnMouseExit()
	{
		if (!Gui3D.touchMode)
		{
			this.deselect();
		}
	}

	internal static ModSwatchItem selItem;

	private bool isSelected;

	private static Color selectedColor = new Color(0.49609375f, 0.703125f, 0.859375f);

	private static Color lockedColor = new Color(0.3f, 0.5f, 0.5f, 0.25f);

	private static Color normalColor = new Color(0.49609375f, 0.609375f, 0.73828125f);

	public Transform iconPlace;

	internal int index;

	private Material mat;

	internal bool locked;
}
