/*
 * Shows an end-of-game screen in two stages. go fills the result texts from Globals and fades the
 * results group in over 0.5 s through iTween. next, called directly or through spaceSignal while
 * the object is active, cross-fades from the results group to the authors group and sets finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class Credits : MonoBehaviour
{
	public CanvasGroup results;

	public CanvasGroup authors;

	public Text title;

	public Text stars;

	public Text tries;

	public Text cups;

	public bool finished;

	public Credits()
	{
	}

	private void updateData()
	{
		// The title depends only on the cup count: exactly 12 cups gives the first text, and any
		// other count gives the second.
		if (Globals.totalCups == 12)
		{
			this.title.text = "Game completed!";
		}
		else
		{
			this.title.text = "All levels completed!";
		}
		// Stars are counted out of three per level, so 10 entries in Globals.levels show as
		// totalStars/30.
		this.stars.text = string.Concat(Globals.totalStars, "/", 3 * Globals.levels.Length);
		this.tries.text = Globals.getTries().ToString();
		this.cups.text = string.Concat(Globals.totalCups, "/", Globals.levels.Length);
		if (Globals.totalCups == 0)
		{
			this.cups.text = string.Concat(this.cups.text, " (it's ok)");
		}
	}

	public void spaceSignal()
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		this.next();
	}

	public void go()
	{
		this.finished = false;
		this.updateData();
		this.results.alpha = 0f;
		this.authors.alpha = 0f;
		this.authors.gameObject.SetActive(false);
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"from",
			0f,
			"to",
			1f,
			"onupdate",
			"onResultsFadeIn",
			"time",
			0.5f
		}));
	}

	private void onResultsFadeIn(float v)
	{
		this.results.alpha = v;
	}

	public void next()
	{
		this.authors.gameObject.SetActive(true);
		this.results.alpha = 1f;
		this.authors.alpha = 0f;
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"from",
			0f,
			"to",
			1f,
			"onupdate",
			"onAuthorsFadeIn",
			"time",
			0.5f
		}));
		// finished is set as soon as the cross-fade starts, not when it ends.
		this.finished = true;
	}

	private void onAuthorsFadeIn(float v)
	{
		this.results.alpha = 1f - v;
		this.authors.alpha = v;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
