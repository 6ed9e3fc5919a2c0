/*
 * Stores player data and ghost data as binary-serialized files in one folder under the user's
 * Documents directory. Paths are set up lazily by initPath the first time dirPath is null. Both
 * writes and reads resolve types through VersionDeserializationBinder. Failures are logged and
 * swallowed, and loads then fall back to empty data.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class Saver
{
  /// <summary>
  /// All three paths are null until initPath runs, and a null dirPath is the signal to initialize.
  /// </summary>
  public static string dirPath;
  public static string userFilePath;
  public static string ghostFilePath;

  public static void saveUserToFile(PlayerData data)
  {
    Debug.Log("Saving User... " + dirPath);
    saveToFile(userFilePath, data);
  }

  public static void saveGhostToFile(Dictionary<string, float[]> data)
  {
    Debug.Log("Saving Ghosts... " + dirPath);
    saveToFile(ghostFilePath, data);
  }

  public static void saveToFile(string file, object data)
  {
    if (dirPath == null) initPath();
    try
    {
      if (!Directory.Exists(dirPath))
      {
        Directory.CreateDirectory(dirPath);
      }

      // FileMode.Create replaces any existing file, so each save overwrites the previous one
      // completely.
      Stream stream = File.Open(file, FileMode.Create);
      BinaryFormatter bin = new BinaryFormatter();
      bin.Binder = new VersionDeserializationBinder();
      bin.Serialize(stream, data);
      stream.Close();
    }
    catch (System.Exception e)
    {
      Debug.Log(e);
    }
  }

  public static PlayerData loadUserFromFile()
  {
    if (dirPath == null) initPath();

    Debug.Log("Loading User..." + dirPath);
    // A missing file yields default data, and so does an unreadable one, through the catch below.
    if (!File.Exists(userFilePath))
    {
      Debug.Log("No user file! Return default data");
      return new PlayerData();
    }

    PlayerData playerData;
    try
    {
      using (Stream stream = File.Open(userFilePath, FileMode.Open))
      {
        BinaryFormatter bin = new BinaryFormatter();
        bin.Binder = new VersionDeserializationBinder();
        playerData = (PlayerData)bin.Deserialize(stream);
        stream.Close();
      }
    }
    catch (System.Exception e)
    {
      playerData = new PlayerData();
      Debug.Log(e);
    }
    return playerData;
  }

  public static Dictionary<string, float[]> loadGhostFromFile()
  {
    if (dirPath == null) initPath();

    Debug.Log("Loading Ghosts..." + dirPath);
    if (!File.Exists(ghostFilePath))
    {
      Debug.Log("No ghosts file! Return default data");
      return new Dictionary<string, float[]>();
    }

    Dictionary<string, float[]> ghosts;
    try
    {
      using (Stream stream = File.Open(ghostFilePath, FileMode.Open))
      {
        BinaryFormatter bin = new BinaryFormatter();
        bin.Binder = new VersionDeserializationBinder();
        ghosts = (Dictionary<string, float[]>)bin.Deserialize(stream);
        stream.Close();
      }
    }
    catch (System.Exception e)
    {
      ghosts = new Dictionary<string, float[]>();
      Debug.Log(e);
    }
    return ghosts;
  }

  private static void initPath()
  {
    string spCom = "/com.";
    dirPath = Application.persistentDataPath;

    // The Documents folder replaces persistentDataPath, and backslashes become forward slashes,
    // e.g. C:\Docs becomes C:/Docs, before the subfolder is appended.
    dirPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
    dirPath = dirPath.Replace("\\", "/");

    if (Globals.dv)
    {
      dirPath += "/My Games/SlowdriveDemo/";
    }
    else
    {
      dirPath += "/My Games/Slowdrive/";
    }

    // If the path contains "/com.", everything from that point on is replaced by a fixed folder
    // name.
    if (dirPath.IndexOf(spCom) != -1)
    {
      int rp = dirPath.IndexOf(spCom);
      dirPath = dirPath.Substring(0, rp) + "/com.solletor";
    }

    userFilePath = dirPath + "/SlowUserData.sd";
    ghostFilePath = dirPath + "/SlowGhostData.sd";
  }


}

public sealed class VersionDeserializationBinder : SerializationBinder
{
  /// <summary>
  /// Replaces the stored assembly name with the running assembly's full name, so a type resolves by
  /// its name alone even when the file was written by a different build; returns null if either
  /// name is empty.
  /// </summary>
  public override System.Type BindToType(string assemblyName, string typeName)
  {
    if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
    {
      System.Type typeToDeserialize = null;

      assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;

      typeToDeserialize = System.Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));

      return typeToDeserialize;
    }
    return null;
  }
}
