/*
 * Fills the race result window from Globals.lastRace: a title by star count, the time against the
 * previous best, the star and cup icons, and whether the next-level button is enabled. Icons
 * earned before this race show full at half opacity. A coroutine then reveals this race's icons
 * one by one every 0.5 s, each with a sound, a burst and a bounce. setOldTime must be called
 * before updateData, which then replaces oldBest with the race's best time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WinWindow : MonoBehaviour
{
	public Sprite emptyStar;

	public Sprite fullStar;

	public Sprite emptyCup;

	public Sprite fullCup;

	public Image[] starsImages;

	public AudioClip winSound;

	public AudioClip starSound;

	public Text title;

	public Text newBest;

	public GameObject oldBestCross;

	public Text time;

	public Text bestTime;

	public Button next;

	private AudioSource audioSource;

	private int maxburst;

	private int cburst = 1;

	private float oldBest = ConstStorage.VERY_BIG_TIME;

	public WinWindow()
	{
	}

	private IEnumerator starsDrop()
	{
		this.audioSource.volume = 0.35f * SoundControl.effectsVolume;
		// The loop runs from cburst up to, but not including, maxburst. updateData sets these to 0
		// and the race's star count, so 3 stars reveal icons 0, 1 and 2, and 4 also reveals the
		// cup at index 3.
		for (int i = this.cburst; i < this.maxburst; i++)
		{
			yield return new WaitForSeconds(0.5f);
			this.starsImages[i].sprite = (i == 3 ? this.fullCup : this.fullStar);
			Color color = this.starsImages[i].color;
			color.a = 1f;
			this.starsImages[i].color = color;
			this.audioSource.PlayOneShot(this.starSound);
			var star = this.starsImages[i].gameObject;
			Burst burst = this.starsImages[i].GetComponent<Burst>();
			if (burst != null)
			{
				burst.burst();
			}
			// The icon is dropped 8 units, then iTween moves it back up by 8 with a bounce.
			star.transform.position = new Vector3(this.starsImages[i].transform.position.x, this.starsImages[i].transform.position.y - 8f, this.starsImages[i].transform.position.z);
			iTween.MoveBy(star, iTween.Hash(new object[]
			{
				"y",
				8f,
				"easeType",
				iTween.EaseType.easeOutBounce,
				"time",
				0.5
			}));
		}
		// Volume is lowered to 0.35 only during the drops and restored after the last one.
		this.audioSource.volume = 1f * SoundControl.effectsVolume;
	}

	public void setOldTime(int v)
	{
		// -1 means no stored time and becomes VERY_BIG_TIME.
		if (v == -1)
		{
			v = ConstStorage.VERY_BIG_TIME;
		}
		this.oldBest = (float)v;
	}

	public void updateData()
	{
		int stars = Globals.lastRace.stars;
		int oldStars = Globals.lastRace.oldStars;
		// cupEnabled is cleared here, so only lastRace.pit decides whether the cup slot is shown.
		Globals.cupEnabled = false;
		if (Globals.lastRace.pit || Globals.cupEnabled)
		{
			this.starsImages[3].gameObject.SetActive(true);
		}
		else
		{
			this.starsImages[3].gameObject.SetActive(false);
		}
		if (Globals.lastRace.time < this.oldBest)
		{
			this.newBest.gameObject.SetActive(true);
			// The crossed-out old best appears only when a real earlier time existed.
			if (this.oldBest != ConstStorage.VERY_BIG_TIME)
			{
				this.oldBestCross.SetActive(true);
			}
			else
			{
				this.oldBestCross.SetActive(false);
			}
		}
		else
		{
			this.newBest.gameObject.SetActive(false);
			this.oldBestCross.SetActive(false);
		}
		this.time.text = string.Concat("Time:        ", Globals.fframesToTime(Globals.lastRace.time));
		this.bestTime.text = string.Concat("Best time:  ", Globals.fframesToTime(this.oldBest));
		// The best-time text shows the value from before this race; oldBest is then set to
		// lastRace.bestTime for the next comparison.
		this.oldBest = Globals.lastRace.bestTime;
		if (this.audioSource == null)
		{
			this.audioSource = base.GetComponent<AudioSource>();
		}
		this.audioSource.PlayOneShot(this.winSound);
		if (stars == 0)
		{
			this.title.text = "FINISH!";
		}
		if (stars == 1)
		{
			this.title.text = "NOT BAD!";
		}
		if (stars == 2)
		{
			this.title.text = "GOOD!";
		}
		if (stars == 3)
		{
			this.title.text = "AWESOME!";
		}
		if (stars == 4)
		{
			this.title.text = "GOLD WHEEL!";
		}
		for (int i = 0; i < 4; i++)
		{
			Color color = this.starsImages[i].color;
			color.a = 1f;
			this.starsImages[i].color = color;
			// Icons below oldStars were earned before and show the full sprite at half alpha. With
			// oldStars 1 and stars 3, icon 0 starts dim and full, icons 1 and 2 start empty, and
			// the drop then shows icons 0 to 2 at full alpha.
			if (i >= oldStars)
			{
				this.starsImages[i].sprite = (i == 3 ? this.emptyCup : this.emptyStar);
			}
			else
			{
				this.starsImages[i].sprite = (i == 3 ? this.fullCup : this.fullStar);
				Color color1 = this.starsImages[i].color;
				color1.a = 0.5f;
				this.starsImages[i].color = color1;
			}
		}
		this.cburst = 0;
		this.maxburst = stars;
		base.StartCoroutine(this.starsDrop());
		this.nextAvailability();
	}

	private void setImageAlpha(Image image, float v)
	{
		Color color = image.color;
		color.a = v;
		image.color = color;
	}

	public void nextAvailability()
	{
		bool levelAvailability = Globals.getLevelAvailability(Globals.cLevel + 1);
		// On the last level, any finish with stars enables Next, whatever getLevelAvailability
		// reports for the following index.
		if (Globals.cLevel == Globals.levels.Length - 1 && Globals.lastRace.stars > 0)
		{
			levelAvailability = true;
		}
		this.next.interactable = levelAvailability;
	}

	private void Start()
	{
		this.audioSource = base.GetComponent<AudioSource>();
		// The audio source is cached before the window hides itself at startup.
		base.gameObject.SetActive(false);
	}

	private void Update()
	{
	}
}
