/*
 * Shows a leaderboard of up to ten rows. Awake builds the rows from a prefab and stores this
 * instance statically. setTopData parses the JSON into topData and refreshes the rows through that
 * instance, so Awake must have run first. The row whose uid matches Sender.uid gets the sel
 * marker.
 */
using System;
using UnityEngine;

public class Top : MonoBehaviour
{
	public float gap = 42f;

	public static TopStruct topData;

	private static Top sosingle;

	public GameObject topPref;

	public RectTransform sel;

	public RectTransform selG;

	private TopItem[] topItems;

	private int n = 10;

	public Top()
	{
	}

	public static void setTopData(string raw)
	{
		Top.topData = JsonUtility.FromJson<TopStruct>(raw);
		Top.sosingle.updateValues();
	}

	private void Awake()
	{
		Top.sosingle = this;
		this.initItems();
		TopItem.selG = this.selG;
	}

	internal void updateValues()
	{
		TopStruct topStruct = Top.topData;
		this.selG.gameObject.SetActive(false);
		this.sel.gameObject.SetActive(false);
		for (int i = 0; i < this.n; i++)
		{
			// Rows past the end of the received list are hidden.
			if (i >= topStruct.top.Length)
			{
				this.topItems[i].gameObject.SetActive(false);
			}
			else
			{
				this.topItems[i].gameObject.SetActive(true);
				this.topItems[i].upd(i + 1, topStruct.top[i].time, topStruct.top[i].uid);
				if (topStruct.top[i].uid == Sender.uid)
				{
					this.sel.gameObject.SetActive(true);
					this.sel.anchoredPosition = new Vector2(this.sel.anchoredPosition.x, this.topItems[i].GetComponent<RectTransform>().anchoredPosition.y - 2f);
				}
			}
		}
	}

	private void initItems()
	{
		this.topItems = new TopItem[this.n];
		for (int i = 0; i < this.n; i++)
		{
			GameObject go = UnityEngine.Object.Instantiate<GameObject>(this.topPref);
			go.transform.SetParent(base.gameObject.transform);
			// Rows stack downward from y = 234 at gap spacing, so the fourth row (i = 3) with gap
			// 42 sits at y = 108.
			go.GetComponent<RectTransform>().anchoredPosition = new Vector2(-168f, 234f - this.gap * i);
			go.GetComponent<RectTransform>().localScale = new Vector3(2.3f, 2.3f, 1f);
			this.topItems[i] = go.GetComponent<TopItem>();
		}
	}
}
