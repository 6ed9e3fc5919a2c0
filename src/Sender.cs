using System;
using System.Collections;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Client of the game's leaderboard server; every request runs as a coroutine on sosingle and calls
/// its callback once, with (answer, false) or (message, true).
/// </summary>
public class Sender : MonoBehaviour
{
	public static Sender sosingle;

	public static string uid;

	/// <summary>
	/// The server's address, set by the scene.
	/// </summary>
	public string serverUrl;

	/// <summary>
	/// Key that signs the results sent.
	/// </summary>
	private string signingKey;

	private void Awake()
	{
		Sender.sosingle = this;
	}

	public void addk(string key)
	{
		this.signingKey = key;
	}

	public static void newUser(Action<string, bool> cb)
	{
		Sender.get("newUser", cb);
	}

	public static void getRank(Action<string, bool> cb)
	{
		Sender.get("rank?uid=" + Uri.EscapeDataString(Sender.uid), cb);
	}

	public static void getTop(string level, Action<string, bool> cb)
	{
		Sender.get("top?level=" + Uri.EscapeDataString(level), cb);
	}

	public static void getGhost(string level, string uid, Action<string, bool> cb)
	{
		Sender.get("ghost?level=" + Uri.EscapeDataString(level) + "&uid=" + Uri.EscapeDataString(uid), cb);
	}

	/// <summary>
	/// Sends the time in frames and the ghost, signed with HMAC-SHA256 of "uid|level|time|v|ghost".
	/// </summary>
	public static void sendResult(string level, float time, int v, string ghost, Action<string, bool> cb)
	{
		string t = time.ToString(CultureInfo.InvariantCulture);
		string vs = v.ToString(CultureInfo.InvariantCulture);
		WWWForm form = new WWWForm();
		form.AddField("uid", Sender.uid);
		form.AddField("level", level);
		form.AddField("time", t);
		form.AddField("v", vs);
		form.AddField("ghost", ghost);
		form.AddField("sign", Sender.sosingle.sign(string.Join("|", Sender.uid, level, t, vs, ghost)));
		Sender.sosingle.StartCoroutine(Sender.sosingle.request(new WWW(Sender.sosingle.url("result"), form), cb));
	}

	private static void get(string path, Action<string, bool> cb)
	{
		Sender.sosingle.StartCoroutine(Sender.sosingle.request(new WWW(Sender.sosingle.url(path)), cb));
	}

	private string url(string path)
	{
		return this.serverUrl.TrimEnd('/') + "/" + path;
	}

	private string sign(string data)
	{
		using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(this.signingKey)))
		{
			return Convert.ToHexStringLower(hmac.ComputeHash(Encoding.UTF8.GetBytes(data)));
		}
	}

	private IEnumerator request(WWW www, Action<string, bool> cb)
	{
		yield return www;
		if (www.error != null)
		{
			cb(www.error, true);
		}
		else
		{
			cb(www.text, false);
		}
	}
}
