/*
 * Static helpers keep sound settings, camera mode and level progress in PlayerPrefs and read them
 * back; loading also writes the stored sound and camera values straight into SoundControl and
 * Globals.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefsSaver : MonoBehaviour
{
  public static void saveSoundPrefs()
  {
    // While a channel is muted, the volume from before muting is stored, so loading can set that
    // volume and then mute again.
    if (SoundControl.effectsMuted)
    {
      PlayerPrefs.SetFloat("ev", SoundControl.unmuteEffectsVolume);
      PlayerPrefs.SetInt("em", 1);
    }
    else
    {
      PlayerPrefs.SetFloat("ev", SoundControl.effectsVolume);
      PlayerPrefs.SetInt("em", 0);
    }

    if (SoundControl.musicMuted)
    {
      PlayerPrefs.SetFloat("mv", SoundControl.unmuteMusicVolume);
      PlayerPrefs.SetInt("mm", 1);
    }
    else
    {
      PlayerPrefs.SetFloat("mv", SoundControl.musicVolume);
      PlayerPrefs.SetInt("mm", 0);
    }
    PlayerPrefs.Save();
  }

  public static void saveCameraMode()
  {
    // There is no PlayerPrefs.Save here, so the value only reaches disk after a later Save or a
    // normal quit.
    PlayerPrefs.SetString("cam", Globals.playerCam);
  }

  public static void saveToFile(PlayerData playerData)
  {

    PlayerPrefs.SetInt("tut", playerData.tut ? 1 : 0);
    PlayerPrefs.SetInt("tries", playerData.tries);

    // Each result is stored under its key plus a suffix, e.g. key L1 gives L1_time and L1_pit.
    foreach(KeyValuePair<string, Result> kv in playerData.results)
    {
      PlayerPrefs.SetFloat(kv.Key + "_time", kv.Value.time);
      PlayerPrefs.SetInt(kv.Key + "_pit", kv.Value.pit ? 1 : 0);
    }
    PlayerPrefs.Save();
  }

  public static PlayerData loadFromFile()
  {
    PlayerData playerData = new PlayerData();

    playerData.tut = PlayerPrefs.GetInt("tut", 0) == 1;
    playerData.tries = PlayerPrefs.GetInt("tries", 0);

    for(int i=0; i<Globals.levels.Length; ++i)
    {
      LevelData levelData = Globals.levels[i];
      // Only levels with a stored time get an entry; the other levels are left out of results
      // rather than holding EMPTY_TIME.
      if (PlayerPrefs.HasKey(levelData.model + "_time"))
      {
        Result result = new Result();
        result.time = PlayerPrefs.GetFloat(levelData.model + "_time", LevelData.EMPTY_TIME);
        result.pit = PlayerPrefs.GetInt(levelData.model + "_pit", 0) == 1;
        
        playerData.results.Add(levelData.model, result);
      }
    }

    // Volumes default to 0.75 when nothing was saved; the mute calls come after the volumes are
    // set.
    SoundControl.effectsVolume = PlayerPrefs.GetFloat("ev", 0.75f);
    SoundControl.musicVolume = PlayerPrefs.GetFloat("mv", 0.75f);

    if (PlayerPrefs.GetInt("em", 0) == 1)
      SoundControl.muteEffects();
    if (PlayerPrefs.GetInt("mm", 0) == 1)
      SoundControl.muteMusic();

    Globals.playerCam = PlayerPrefs.GetString("cam", "back");

    return playerData;
  }
}
