/// <summary>
/// One element of a RaceRepeat recording.
/// </summary>
[System.Serializable]
public class RepeatSnapshot
{
}
