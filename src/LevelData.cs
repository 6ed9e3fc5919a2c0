/// <summary>
/// One entry of Globals.levels: the level model's name, its star thresholds ("m:ss.cc", slowest
/// first), its 1-based place in its chapter, its 1-based chapter, its type (0 road, 1 island) and
/// the version sent with a result.
/// </summary>
[System.Serializable]
public class LevelData
{
    /// <summary>
    /// The time of a level with no result yet.
    /// </summary>
    public const float EMPTY_TIME = -1;

    public string model;
    public string[] times;
    public int ind;
    public int chapter;
    public int type;
    public int v = 1;
}
