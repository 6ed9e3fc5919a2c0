/*
 * Serializable records for the save files and ghost replays. GhostPoint stores a world position
 * and an Euler rotation. GhostTrack packs a list of points into six floats per point for the ghost
 * file, and into six two-decimal strings per point for sending. PlayerData holds per-level Result
 * entries keyed by level model name, along with options and the server user id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public struct TrackPoint
{
    public float x;
    public float y;
    public float z;

    public TrackPoint(Vector3 v)
    {
        x = v.x;
        y = v.y;
        z = v.z;
    }

    public TrackPoint(TrackPoint tp) {
        x = tp.x;
        y = tp.y;
        z = tp.z;
    }

    public TrackPoint(float tx,float ty, float tz) {
        x = tx;
        y = ty;
        z = tz;
    }

    public Vector3 getVector()
    {
        return new Vector3(x, y, z);
    }
}

[System.Serializable]
public struct GhostPoint
{
    public float x;
    public float y;
    public float z;
    public float rx;
    public float ry;
    public float rz;

    /// <summary>
    /// Uses world position and eulerAngles, which Unity reports in degrees from 0 to 360.
    /// </summary>
    public GhostPoint(Transform t)
    {
        x = t.position.x;
        y = t.position.y;
        z = t.position.z;

        rx = t.eulerAngles.x;
        ry = t.eulerAngles.y;
        rz = t.eulerAngles.z;
    }

    public GhostPoint(GhostPoint gp) {
        x = gp.x;
        y = gp.y;
        z = gp.z;

        rx = gp.rx;
        ry = gp.ry;
        rz = gp.rz;
    }

    public Vector3 getPosition()
    {
        return new Vector3(x, y, z);
    }

    public Vector3 getRotation()
    {
        return new Vector3(rx, ry, rz);
    }
}

[System.Serializable]
public class GhostTrack {
    public List<GhostPoint> track = new List<GhostPoint>();

    /// <summary>
    /// Reads six floats per point and expects a length that is a multiple of six. Example: 12
    /// floats give 2 points.
    /// </summary>
    public static List<GhostPoint> toObj(float[] raw) {
        List<GhostPoint> result=new List<GhostPoint>();
        for (int i = 0; i < raw.Length; i += 6)
        {
            GhostPoint gp = new GhostPoint() {
                x=raw[i], y=raw[i+1], z=raw[i+2],
                rx=raw[i+3], ry=raw[i+4], rz = raw[i + 5]
            };
            result.Add(gp);
        }
        return result;
    }

    public static float[] toFlt(List<GhostPoint> track)
    {
        // Writes x, y, z, rx, ry, rz in that order, the layout that toObj and setRaw read back.
        float[] res = new float[6*track.Count];
        int ind = 0;
        foreach (GhostPoint gp in track) {
            res[ind]=gp.x;
            res[ind+1] = gp.y;
            res[ind+2] = gp.z;
            res[ind+3] = gp.rx;
            res[ind+4] = gp.ry;
            res[ind+5] = gp.rz;
            ind+=6;
        }
        return res;
    }

    public static string[] toStr(List<GhostPoint> track)
    {
        // Each value keeps two decimals. Example: x 3.14159 becomes 3.14.
        string[] res = new string[6 * track.Count];
        int ind = 0;
        foreach (GhostPoint gp in track)
        {
            res[ind] = gp.x.ToString("F2");
            res[ind + 1] = gp.y.ToString("F2");
            res[ind + 2] = gp.z.ToString("F2");
            res[ind + 3] = gp.rx.ToString("F2");
            res[ind + 4] = gp.ry.ToString("F2");
            res[ind + 5] = gp.rz.ToString("F2");
            ind += 6;
        }
        return res;
    }

    public float[] getRaw() {
        return toFlt(track);
    }

    public string[] getRawStr()
    {
        return toStr(track);
    }

    /// <summary>
    /// Replaces the current points with those read from raw, in the same layout as toObj.
    /// </summary>
    public void setRaw(float[] raw) {
        track.Clear();
        for (int i = 0; i < raw.Length; i += 6)
        {
            GhostPoint gp = new GhostPoint()
            {
                x = raw[i],
                y = raw[i + 1],
                z = raw[i + 2],
                rx = raw[i + 3],
                ry = raw[i + 4],
                rz = raw[i + 5]
            };
            track.Add(gp);
        }
    }
}

[System.Serializable]
public class GhostsData
{
    public Dictionary<string, GhostTrack> data=new Dictionary<string, GhostTrack>();
}

[System.Serializable]
public class Result {
    /// <summary>
    /// Best time in fixed-update frames, or LevelData.EMPTY_TIME until the level is finished.
    /// </summary>
    public float time;
    /// <summary>
    /// Set when a three-star run was made in pit mode; it raises that level's rating to 4.
    /// </summary>
    public bool pit;
    /// <summary>
    /// Whether the level's collectable has been picked up.
    /// </summary>
    public bool collected;
}

[System.Serializable]
public class PlayerData
{
    public Dictionary<string, Result> results = new Dictionary<string, Result>();
    public bool tut;
    public int tries;
    public int lastPlayed;
    public int color;
    public int mod;
    /// <summary>
    /// Defaults to the third-person view.
    /// </summary>
    public string cam="back";
    public Dictionary<string,float> settings;
    /// <summary>
    /// This default marks a player with no server id; Globals.loadData requests one when it sees
    /// it.
    /// </summary>
    public string uid = "slow_user";
}
