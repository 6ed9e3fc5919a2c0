public static class ConstStorage
{
    /// <summary>
    /// "No time yet", in frames. As a float it is the same value the win windows use for "no
    /// best yet" (int.MaxValue), so it compares equal after the trip through a float.
    /// </summary>
    public const int VERY_BIG_TIME = int.MaxValue;
}
