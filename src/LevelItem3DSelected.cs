/*
 * Fills the enlarged panel for Globals.cLevel with its icon, lock or play button with best time,
 * stars or wheel, box material and leaf. SlowInit must run before form, since form indexes the
 * icon table SlowInit builds from the LevelIcons resources. showStarInfo swaps the best-time text
 * for a star's threshold text.
 */
using UnityEngine;

public class LevelItem3DSelected : MonoBehaviour
{
	public void form()
	{
		// With Globals.dv the slot shifts: cLevel above 23 adds 24, or 27 in chapter 1, and lower
		// levels in chapter 1 add 12; cLevel 5 in chapter 1 reads slot 17.
		int iconSlot = Globals.cLevel;
		if (Globals.dv)
		{
			if (Globals.cLevel > 23)
			{
				iconSlot = Globals.cLevel + 24;
				if (Globals.chapter == 1)
				{
					iconSlot = Globals.cLevel + 27;
				}
			}
			else if (Globals.chapter == 1)
			{
				iconSlot = Globals.cLevel + 12;
			}
		}
		if (this.icons[iconSlot] != null)
		{
			this.icon.mainTexture = this.icons[iconSlot];
		}
		else
		{
			this.icon.mainTexture = this.noicon;
		}
		// Passing -1 queries the current level.
		bool locked = !Globals.getLevelAvailability(-1);
		if (locked)
		{
			this.levelLock.SetActive(true);
			this.playBtn.SetActive(false);
		}
		else
		{
			this.levelLock.SetActive(false);
			this.playBtn.SetActive(true);
			this.best.text = "Best: " + Globals.fframesToTime(Globals.getLevelTime(string.Empty));
		}
		int levelStars = Globals.getLevelStars(-1, -1f, false);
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
			this.boxMesh.material = Gui3DColors.getCurrentChapterMaterial();
			this.wheel.SetActive(true);
			this.starsPos.localPosition = new Vector3(0f, 0f, -0.48f);
		}
		else
		{
			if (!locked)
			{
				this.boxMesh.material = Gui3DColors.getCurrentChapterMaterial();
			}
			else
			{
				this.boxMesh.material = Gui3DColors.getCurrentChapterDisabledMaterial();
			}
			// Only this branch clears _Value; the wheel branch keeps whatever the material already
			// holds.
			this.boxMesh.material.SetFloat("_Value", 0f);
			this.wheel.SetActive(false);
			this.starsPos.localPosition = default(Vector3);
		}
		this.leaf.SetActive(Globals.isCollectedHere(Globals.cLevel));
	}

	public void SlowInit()
	{
		// With Globals.dv the table has 60 slots; otherwise one per entry of Globals.levels.
		this.icons = ((!Globals.dv) ? new Texture[Globals.levels.Length] : new Texture[60]);
		foreach (Texture texture in Resources.LoadAll<Texture>("LevelIcons"))
		{
			if (texture.name == "NoIcon")
			{
				this.noicon = texture;
			}
			else
			{
				// The name from its sixth character on is parsed as the slot; a non-numeric tail
				// makes int.Parse throw, and slots past the table are dropped.
				int iconSlot = int.Parse(texture.name.Substring(5));
				if (iconSlot < this.icons.Length)
				{
					this.icons[iconSlot] = texture;
				}
			}
		}
	}

	internal void shakePlayBtn()
	{
		// Jumps to 1.5 times the rest scale captured in Start and springs back over 0.5 s.
		this.playBtn.transform.localScale = 1.5f * this.playBtnScale;
		LeanTween.scale(this.playBtn, this.playBtnScale, 0.5f).setEase(LeanTweenType.easeOutElastic);
	}

	private void Start()
	{
		this.playBtnScale = this.playBtn.transform.localScale;
	}

	private void Update()
	{
	}

	internal void showStarInfo(int s = 0)
	{
		if (s == 0)
		{
			this.best.text = "Best: " + Globals.fframesToTime(Globals.getLevelTime(string.Empty));
		}
		if (s == 1)
		{
			this.best.text = Globals.levels[Globals.cLevel].times[0];
		}
		if (s == 2)
		{
			this.best.text = Globals.levels[Globals.cLevel].times[1];
		}
		if (s == 3)
		{
			this.best.text = Globals.levels[Globals.cLevel].times[2];
		}
		// Star values 3 and 4 both show times[2].
		if (s == 4)
		{
			this.best.text = Globals.levels[Globals.cLevel].times[2];
		}
	}

	public TextMesh best;

	public GameObject levelLock;

	public GameObject playBtn;

	public GameObject wheel;

	public Transform starsPos;

	public MeshRenderer boxMesh;

	public Material icon;

	public MeshRenderer[] stars;

	public Material starMat;

	public Material starEmptyMat;

	public GameObject leaf;

	private Texture[] icons;

	private Texture noicon;

	private Vector3 playBtnScale;
}
