using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The player's devices: each command presses keys, waits, clicks a UI object or prints the screen.</summary>
public class Player
{
    static readonly string[] screens = {
        "Preloader", "GARNENOLogo", "Welcome3D", "Chapters3D", "LevelsGrid3D", "WindowSettings", "PauseWindow3D", "Garage",
        "WinWindow3D", "InGameUI", "Top", "ComicContent", "Welcome", "LevelSelectScreen", "LevelPanel", "Credits", "PauseMenu", "WinWindow",
    };
    readonly TextWriter output;

    Player(TextWriter output) { this.output = output; }

    /// <summary>Starts the program afresh with the player's files under data (it is the player's home and so holds the
    /// game's Documents folder), registers the two scenes and loads scene 0.</summary>
    public static Player start(string data, string server, TextWriter output)
    {
        data = Path.GetFullPath(data);
        Directory.CreateDirectory(Path.Combine(data, "Documents"));
        Environment.SetEnvironmentVariable("HOME", data);
        freshStatics();
        Host.reset(data);
        Host.registerScene(0, Program.buildPreloader);
        Host.registerScene(1, () => { MainScene.build(server); Menu2D.build(); });
        Host.loadScene(0);
        return new Player(output);
    }

    /// <summary>The game's static fields as a new process has them.</summary>
    static void freshStatics()
    {
        foreach (Type t in typeof(Game).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (t.TypeInitializer == null) continue;
            DynamicMethod rerun = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
            ILGenerator il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, t.TypeInitializer);
            il.Emit(OpCodes.Ret);
            rerun.Invoke(null, null);
        }
    }

    public void run(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        switch (w[0])
        {
            case "press": hold(key(w[1]), 1); break;
            case "hold": hold(key(w[1]), int.Parse(w[2])); break;
            case "down": Input.hostKey(key(w[1]), true); Host.frame(); break;
            case "up": Input.hostKey(key(w[1]), false); Host.frame(); break;
            case "show": show(string.Join(" ", w.Skip(1))); break;
            case "wait": Host.seconds(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
            case "frames": Host.frames(int.Parse(w[1])); break;
            case "mouse": Input.hostMouse(new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0f)); break;
            case "click": click(string.Join(" ", w.Skip(1))); break;
            case "screen": output.Write(screen()); break;
            case "quit": Application.Quit(); break;
            default: output.WriteLine("unknown command: " + w[0]); break;
        }
    }

    static KeyCode key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

    static void hold(KeyCode k, int frames)
    {
        Input.hostKey(k, true);
        Host.frames(frames);
        Input.hostKey(k, false);
    }

    /// <summary>The event system's part: a click on the active UI object of that name.</summary>
    void click(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) { output.WriteLine("nothing to click: " + name); return; }
        Toggle t = go.GetComponent<Toggle>();
        Button b = go.GetComponent<Button>();
        if (t != null) t.isOn = !t.isOn;
        else if (b != null && b.interactable) b.onClick.Invoke();
        else if (b != null) output.WriteLine("not interactable: " + name);
        else output.WriteLine("not clickable: " + name);
        Host.frame();
    }

    /// <summary>Switches on an object that the scene holds switched off, with the parents that hide it.</summary>
    void show(string name)
    {
        Transform t = Resources.FindObjectsOfTypeAll<Transform>().FirstOrDefault(x => x.name == name);
        if (t == null) { output.WriteLine("no such object: " + name); return; }
        for (Transform p = t; p != null; p = p.parent) p.gameObject.SetActive(true);
        Host.frame();
    }

    /// <summary>Which screens are up, in a level where the car is and its speed, then the texts. Of the 3D menu's
    /// screens, which all stay active while the camera moves between them, only the one the menu shows counts.</summary>
    public string screen()
    {
        Gui3D gui = UnityEngine.Object.FindObjectOfType<Gui3D>();
        GameObject[] menu = gui == null ? new GameObject[0] : new[] {
            gui.welcome.gameObject, gui.chapters.gameObject, gui.levelsGrid.gameObject, gui.settingsMenu, gui.garage.gameObject, gui.levelsGridIsle.gameObject };
        int current = gui == null || gui.inGameUI.activeSelf || Gui3D.comicMode ? -1 : (int)typeof(Gui3D).GetField("currentScreen", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(gui);
        Func<Component, bool> shown = c => !menu.Where((m, i) => i != current).Any(m => c.transform == m.transform || isUnder(c.transform, m.transform));
        StringWriter s = new StringWriter();
        MonoBehaviour[] live = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>();
        s.WriteLine("screens: " + string.Join(", ", live.Where(m => screens.Contains(m.GetType().Name) && shown(m)).Select(m => m.name).Distinct()));
        if (gui != null && gui.inGameUI.activeSelf)
        {
            Vector3 p = gui.cc.transform.position;
            s.WriteLine(string.Format(CultureInfo.InvariantCulture, "  car: x {0:0.0} y {1:0.0} z {2:0.0}, {3:0} km/h", p.x, p.y, p.z, gui.cc.CurrentSpeed));
        }
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => !string.IsNullOrEmpty(t.text) && shown(t)))
            s.WriteLine("  " + t.name + ": " + t.text);
        foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>().Where(t => !string.IsNullOrEmpty(t.text) && shown(t)))
            s.WriteLine("  " + t.name + ": " + t.text.Replace("\n", " / "));
        return s.ToString();
    }

    static bool isUnder(Transform t, Transform root)
    {
        for (Transform p = t.parent; p != null; p = p.parent) if (p == root) return true;
        return false;
    }
}
