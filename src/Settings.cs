using System.Collections.Generic;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// The store of the options window. Each value is kept under the propertyName of its row and
/// applied to the game as soon as it is set.
/// </summary>
public static class Settings
{
    public static QualityControl qc;

    static Dictionary<string, float> data = defaults();

    static Dictionary<string, float> defaults()
    {
        return new Dictionary<string, float> {
            {"sounds", 0.8f}, {"music", 0.8f}, {"ghost", 1}, {"sensitivity", 0.5f},
            {"analog", 0}, {"gamepad", 1}, {"quality", 1}, {"device", 0}, {"gas_axis", 0}
        };
    }

    /// <summary>
    /// Takes the saved values over the defaults (null keeps the defaults) and applies them all.
    /// </summary>
    public static void setData(Dictionary<string, float> saved)
    {
        data = defaults();
        if (saved != null)
        {
            foreach (KeyValuePair<string, float> kv in saved) data[kv.Key] = kv.Value;
        }
        foreach (KeyValuePair<string, float> kv in data) apply(kv.Key, kv.Value);
    }

    public static Dictionary<string, float> getData()
    {
        return new Dictionary<string, float>(data);
    }

    public static float getValue(string name)
    {
        float v;
        return data.TryGetValue(name, out v) ? v : 0f;
    }

    public static void setValue(string name, float value, bool save)
    {
        data[name] = value;
        apply(name, value);
        if (save) Settings.save();
    }

    public static void save()
    {
        Globals.saveOpts();
    }

    static void apply(string name, float v)
    {
        CarUserControl cuc = Globals.game.scene.carUserControl;
        switch (name)
        {
            case "sounds": Globals.game.setSoundVolume(v); break;
            case "music": Globals.game.setMusicVolume(v); break;
            case "ghost": Globals.playerCar.setGhostDisplay(v == 1f); break;
            case "sensitivity": cuc.setSensitivity(v); break;
            case "analog": cuc.analog = v == 1f; break;
            case "gamepad":
                Inputs.gamepadEnabled = v == 1f;
                Globals.game.gui.setGamepadUsing();
                break;
            case "quality": qc.setQuality((int)v); break;
            case "device": GPInput.device = (int)v; break;
            case "gas_axis": GPInput.gasAxis = (int)v; break;
        }
    }
}
