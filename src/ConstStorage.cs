public static class ConstStorage
{
    /// <summary>
    /// "No time yet", in frames; a float holds it exactly, so it compares equal after the trip
    /// through a float.
    /// </summary>
    public const int VERY_BIG_TIME = 999999;
}
