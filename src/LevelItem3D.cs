/*
 * Drives one numbered level tile in the 3D grid, whose stars or wheel, box material and leaf come
 * from Globals keyed by trueInd. changeInd refreshes the look and spins the tile through 360
 * degrees, swapping the label partway; off slides it aside with a short tween and back snaps it
 * home. off, back and stopChanging cancel every LeanTween on the tile, including a running spin.
 * While selected, the box texture scrolls each FixedUpdate.
 */
using System;
using UnityEngine;

public class LevelItem3D : MonoBehaviour
{
	public void SlowInit(int index, int x, int y)
	{
		this.ind = index;
		this.indX = x;
		this.indY = y;
		this.tm.text = string.Empty + this.ind;
		this.tmShad.text = string.Empty + this.ind;
		// Captures the grid spot as home; off offsets from it and back returns to it.
		this.pos = base.transform.localPosition;
		this.origPos = base.transform.localPosition;
	}

	public void changeInd(int index)
	{
		this.form();
		// An index of -1, or the one already shown, marks the label as changed so the spin runs
		// without a swap; otherwise the new number is written once the spin passes 100 degrees.
		if (index != -1 && this.ind != index)
		{
			this.ind = index;
			this.changed = false;
		}
		else
		{
			this.changed = true;
		}
		LeanTween.value(base.gameObject, 0f, 360f, 0.3f + 0.3f * UnityEngine.Random.value).setDelay(0.15f).setOnUpdate(new Action<float>(this.onUpdateChangeTween)).setOnComplete(new Action(this.onCompleteTween)).setEase(LeanTweenType.easeInOutCirc).setUseEstimatedTime(true);
	}

	public void stopChanging()
	{
		LeanTween.cancel(base.gameObject);
		// Ends the spin as if it had run through, so a pending label swap is made.
		this.onUpdateChangeTween(360f);
	}

	public void form()
	{
		// Stars below the count get the filled material; a count of 4 fills all three and then
		// hides them behind the wheel, skipping the availability check.
		int levelStars = Globals.getLevelStars(this.trueInd, -1f, false);
		for (int i = 0; i < 3; i++)
		{
			if (i < levelStars)
			{
				this.stars[i].material = this.starMat;
			}
			else
			{
				this.stars[i].material = this.starEmptyMat;
			}
		}
		if (levelStars == 4)
		{
			this.showWheel();
			this.boxMesh.material = Gui3DColors.getCurrentChapterMaterial();
		}
		else
		{
			this.showStars();
			bool levelAvailability = Globals.getLevelAvailability(this.trueInd);
			if (levelAvailability)
			{
				this.boxMesh.material = Gui3DColors.getCurrentChapterMaterial();
			}
			else
			{
				this.boxMesh.material = Gui3DColors.getCurrentChapterDisabledMaterial();
			}
		}
		this.leaf.SetActive(Globals.isCollectedHere(this.trueInd));
	}

	private void showWheel()
	{
		this.wheel.SetActive(true);
		for (int i = 0; i < 3; i++)
		{
			this.stars[i].gameObject.SetActive(false);
		}
	}

	private void showStars()
	{
		this.wheel.SetActive(false);
		for (int i = 0; i < 3; i++)
		{
			this.stars[i].gameObject.SetActive(true);
		}
	}

	private void onUpdateChangeTween(float v)
	{
		// Writes the pending label only once, the first time the angle passes 100.
		if (!this.changed && v > 100f)
		{
			this.tm.text = string.Empty + this.ind;
			this.tmShad.text = string.Empty + this.ind;
			this.changed = true;
		}
		this.rot.eulerAngles = new Vector3(0f, 0f, v);
		base.transform.localRotation = this.rot;
	}

	public void off(float offX, float offY)
	{
		this.targetOffX = offX;
		this.targetOffY = offY;
		this.Jiggle();
		this.deselect();
	}

	private void Jiggle()
	{
		LeanTween.cancel(base.gameObject);
		LeanTween.value(base.gameObject, 0f, 1f, 0.2f).setOnUpdate(new Action<float>(this.onUpdateTween)).setOnComplete(new Action(this.onCompleteTween)).setEase(LeanTweenType.easeInOutCirc).setUseEstimatedTime(true);
	}

	private void onUpdateTween(float v)
	{
		// x is forced to 0 and targetOffX drives z while targetOffY drives y; with targetOffX 0.5
		// and v 0.5, z sits 0.25 past origPos.z.
		this.pos.Set(0f, this.origPos.y + v * this.targetOffY, this.origPos.z + v * this.targetOffX);
		base.transform.localPosition = this.pos;
	}

	private void onCompleteTween()
	{
	}

	public void back()
	{
		LeanTween.cancel(base.gameObject);
		base.transform.localPosition = this.origPos;
		// Resets the angle only; 0 is below the swap threshold, so a queued label stays unwritten.
		this.onUpdateChangeTween(0f);
		this.deselect();
	}

	private void Start()
	{
	}

	private void FixedUpdate()
	{
		if (this.selected)
		{
			// The offset falls by 0.01 per physics step and is not reset on deselect, so scrolling
			// resumes where it stopped.
			this.boxTexOff.y = this.boxTexOff.y - 0.01f;
			this.boxMesh.material.SetTextureOffset("_MainTex", this.boxTexOff);
		}
	}

	public void select()
	{
		this.boxMesh.material.SetFloat("_Value", 0.05f);
		this.selected = true;
	}

	public void deselect()
	{
		this.boxMesh.material.SetFloat("_Value", 0f);
		this.selected = false;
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

	public TextMesh tm;

	public TextMesh tmShad;

	public MeshRenderer boxMesh;

	public MeshRenderer[] stars;

	public GameObject wheel;

	public Material starMat;

	public Material starEmptyMat;

	public GameObject leaf;

	internal int ind;

	internal int indX;

	internal int indY;

	internal int trueInd;

	private bool changed;

	private Quaternion rot = default(Quaternion);

	private Vector3 pos;

	public Vector3 origPos;

	private float targetOffX;

	private float targetOffY;

	private Vector2 boxTexOff = default(Vector2);

	private bool selected;
}
