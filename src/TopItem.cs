/*
 * Shows one leaderboard row with a rank and a time, plus a ghost button that loads or unloads
 * another player's ghost. The static loadedUid and the selG marker are shared by all rows, so at
 * most one row is marked as loaded.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TopItem : MonoBehaviour
{
	internal static RectTransform selG;

	public Text ind;

	public Text time;

	public GameObject ghostBtn;

	internal string uid;

	private float rtime;

	private bool loading;

	internal static string loadedUid = string.Empty;

	public TopItem()
	{
	}

	public void itemMD()
	{
		// Clicks on the player's own row, or while a request is still pending, are ignored.
		// Clicking the loaded row again unloads its ghost.
		if (this.uid == Sender.uid || this.loading)
		{
			return;
		}
		if (TopItem.loadedUid == this.uid)
		{
			TopItem.selG.gameObject.SetActive(false);
			Globals.game.scene.carController.ghostLoaded.unsetData();
			TopItem.loadedUid = string.Empty;
		}
		else
		{
			Sender.getGhost(Globals.currentLevel.model, this.uid, new Action<string, bool>(this.onGetGhost));
			this.loading = true;
		}
	}

	private void onGetGhost(string res, bool error)
	{
		// On error, the loading flag is cleared and nothing else changes.
		this.loading = false;
		if (error)
		{
			Debug.Log("cant get ghost");
		}
		else
		{
			this.setSelG();
			Globals.game.scene.carController.ghostLoaded.setDataFromStr(res);
			TopItem.loadedUid = this.uid;
		}
	}

	private void setSelG()
	{
		TopItem.selG.gameObject.SetActive(true);
		// The marker is moved only vertically, 2 units above this row's ghost button.
		TopItem.selG.position = new Vector3(TopItem.selG.position.x, this.ghostBtn.GetComponent<RectTransform>().position.y + 2f, TopItem.selG.position.z);
	}

	private float[] arrayToFloat(string[] sa)
	{
		float[] values = new float[sa.Length];
		for (int i = 0; i < sa.Length; i++)
		{
			values[i] = float.Parse(sa[i]);
		}
		return values;
	}

	internal void upd(int i, string t, string u)
	{
		this.rtime = float.Parse(t);
		this.ind.text = string.Concat(i, ".");
		this.time.text = Globals.fframesToTime(this.rtime);
		this.uid = u;
		// The ghost button is hidden on the player's own entry.
		if (this.uid == Sender.uid)
		{
			this.ghostBtn.SetActive(false);
		}
		else
		{
			this.ghostBtn.SetActive(true);
		}
		// The marker stays on this row after a refresh if its ghost is still loaded.
		if (this.uid == TopItem.loadedUid)
		{
			this.setSelG();
		}
	}
}
