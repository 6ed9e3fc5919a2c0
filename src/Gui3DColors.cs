/*
 * Publishes inspector-assigned chapter materials through static lookups keyed by Globals.chapter.
 * Start copies the instance arrays into four-slot statics, so any lookup made before it runs gets
 * null.
 */
using System;
using UnityEngine;

public class Gui3DColors : MonoBehaviour
{
	public static Material getCurrentChapterMaterial()
	{
		// With Globals.dv set, chapter 1 borrows slot 2, so both chapters share one material.
		if (Globals.dv && Globals.chapter == 1)
		{
			return Gui3DColors.chapters[2];
		}
		return Gui3DColors.chapters[Globals.chapter];
	}

	public static Material getCurrentChapterDisabledMaterial()
	{
		if (Globals.dv && Globals.chapter == 1)
		{
			return Gui3DColors.chaptersDisabled[2];
		}
		return Gui3DColors.chaptersDisabled[Globals.chapter];
	}

	private void Start()
	{
		Array.Copy(this.pchapters, Gui3DColors.chapters, this.pchapters.Length);
		Array.Copy(this.pchaptersDisabled, Gui3DColors.chaptersDisabled, this.pchaptersDisabled.Length);
		Gui3DColors.golden = this.pgolden;
	}

	public Material[] pchapters;

	public Material[] pchaptersDisabled;

	public Material pgolden;

	private static Material[] chapters = new Material[4];

	private static Material[] chaptersDisabled = new Material[4];

	public static Material golden;
}
