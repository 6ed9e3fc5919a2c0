using UnityEngine;

public enum GameAxes { Turn, UpDown, Gas }

/// <summary>
/// Gamepad axes of the joystick chosen in the options. Axes are read by their names in the input
/// settings, "joy{n}_axis{k}" for joystick n (from 1) and its axis k; Y axes read up as negative.
/// </summary>
public static class GPInput
{
    public static int devicesCount;
    internal static int device;
    internal static int gasAxis;

    static string[] devices = new string[0];
    static readonly string[] gasAxes = { "Left stick", "Triggers", "Right stick" };
    static readonly int[] gasAxisNums = { 2, 3, 5 };

    public static void init()
    {
        devices = Input.GetJoystickNames();
        devicesCount = devices.Length;
    }

    public static string[] getDevicesNames()
    {
        return devices;
    }

    public static string[] getGasAxes()
    {
        return gasAxes;
    }

    /// <summary>
    /// Turn is the left stick X, UpDown the left stick Y; Gas is the chosen axis turned so that
    /// forward (stick up, right trigger) is positive. 0 when the chosen joystick is not there.
    /// </summary>
    public static float GetAxis(GameAxes axis)
    {
        if (device >= devicesCount) return 0f;
        if (axis == GameAxes.Turn) return read(1);
        if (axis == GameAxes.UpDown) return read(2);
        return -read(gasAxisNums[gasAxis]);
    }

    static float read(int k)
    {
        return Input.GetAxis("joy" + (device + 1) + "_axis" + k);
    }
}
