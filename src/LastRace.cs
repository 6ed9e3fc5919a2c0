/// <summary>
/// The outcome of the race just finished, read by the win windows. Times are in frames.
/// </summary>
[System.Serializable]
public class LastRace
{
    public float time;
    public float bestTime;
    public int oldStars;
    public int stars;
    public bool pit;
}
