using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The replay car: shows a recorded track step by step, the player's best run or a leaderboard
/// player's run.
/// </summary>
public class Ghost : MonoBehaviour
{
    /// <summary>
    /// Lifts the ghost, so that two ghosts on the same line do not overlap.
    /// </summary>
    public float zoff;
    internal bool filled;

    List<GhostPoint> track;

    /// <summary>
    /// null means no ghost.
    /// </summary>
    public void setData(List<GhostPoint> data)
    {
        track = data;
        filled = track != null && track.Count > 0;
    }

    /// <summary>
    /// Reads the comma-separated floats that GhostTrack.toStr writes.
    /// </summary>
    public void setDataFromStr(string str)
    {
        string[] sa = str.Split(',');
        float[] raw = new float[sa.Length];
        for (int i = 0; i < sa.Length; i++)
        {
            raw[i] = float.Parse(sa[i]);
        }
        setData(GhostTrack.toObj(raw));
    }

    public void unsetData()
    {
        setData(null);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Back to the start, hidden until the race moves it.
    /// </summary>
    public void reset()
    {
        if (filled) place(track[0]);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the ghost where the track was at this step; hidden where the track has no point.
    /// </summary>
    public void setStep(int step, Vector3 carPosition)
    {
        if (!filled || step >= track.Count)
        {
            gameObject.SetActive(false);
            return;
        }
        place(track[step]);
        gameObject.SetActive(true);
    }

    void place(GhostPoint gp)
    {
        transform.position = gp.getPosition() + new Vector3(0, zoff, 0);
        transform.eulerAngles = gp.getRotation();
    }
}
