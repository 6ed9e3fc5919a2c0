using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The player's devices: each command presses keys, moves a pad's axis, waits, clicks a UI object or prints the screen.</summary>
public class Player
{
    static readonly string[] screens = {
        "Preloader", "GARNENOLogo", "Welcome3D", "Chapters3D", "LevelsGrid3D", "WindowSettings", "PauseWindow3D", "Garage",
        "WinWindow3D", "InGameUI", "Top", "ComicContent", "Welcome", "LevelSelectScreen", "LevelPanel", "Credits", "PauseMenu", "WinWindow",
    };
    readonly TextWriter output;
    GameObject pointed;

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
            case "point": point(string.Join(" ", w.Skip(1))); break;
            case "pad": Input.hostJoysticks(Input.GetJoystickNames().Append(string.Join(" ", w.Skip(1))).ToArray()); break;
            case "axis": Input.hostJoyAxis(int.Parse(w[1]), int.Parse(w[2]), float.Parse(w[3], CultureInfo.InvariantCulture)); break;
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

    /// <summary>The event system's part: a click on the active UI object of that name; on any other object the mouse's
    /// part: the pointer goes over it, Mouse0 goes down for a frame and up in the next.</summary>
    void click(string name)
    {
        GameObject go = find(name);
        if (go == null) { output.WriteLine("nothing to click: " + name); return; }
        Toggle t = go.GetComponent<Toggle>();
        Button b = go.GetComponent<Button>();
        if (t == null && b == null)
        {
            point(name);
            hold(KeyCode.Mouse0, 1);
            Host.frame();
            return;
        }
        if (t != null) t.isOn = !t.isOn;
        else if (b.interactable) b.onClick.Invoke();
        else output.WriteLine("not interactable: " + name);
        Host.frame();
    }

    /// <summary>The renderer's part: the active object of that name (or path, as Parent/Child) is under the pointer, then a frame runs.</summary>
    void point(string name)
    {
        GameObject go = find(name);
        if (go == null) output.WriteLine("nothing to point at: " + name);
        Input.hostPointer(pointed = go);
        Host.frame();
    }

    /// <summary>The active object of that name or path (Parent/Child): a UI control (the UI lies over the 3D scene), else one with a collider;
    /// NAME#N is the N-th of the objects of that name, such as the clones of a prefab.</summary>
    static GameObject find(string path)
    {
        string[] nth = path.Split('#');
        if (nth.Length > 1) return findAll(nth[0]).ElementAtOrDefault(int.Parse(nth[1]) - 1);
        GameObject[] all = findAll(path);
        return all.FirstOrDefault(g => g.GetComponent<Selectable>() != null) ?? all.FirstOrDefault(g => g.GetComponent<Collider>() != null) ?? all.FirstOrDefault();
    }

    static GameObject[] findAll(string path)
    {
        string[] names = path.Split('/');
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t =>
        {
            for (int i = names.Length - 1; i >= 0; i--, t = t.parent) if (t == null || t.name != names[i]) return false;
            return true;
        }).Select(t => t.gameObject).ToArray();
    }

    /// <summary>Switches on an object that the scene holds switched off, with the parents that hide it.</summary>
    void show(string name)
    {
        Transform t = Resources.FindObjectsOfTypeAll<Transform>().FirstOrDefault(x => x.name == name);
        if (t == null) { output.WriteLine("no such object: " + name); return; }
        for (Transform p = t; p != null; p = p.parent) p.gameObject.SetActive(true);
        Host.frame();
    }

    /// <summary>Which screens are up, in a level where the car is and its speed, then the texts, then how the object under
    /// the pointer looks. Of the 3D menu's screens, which all stay active while the camera moves between them, only the
    /// one the menu shows counts.</summary>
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
        Renderer look = pointed != null && pointed.activeInHierarchy ? pointed.GetComponentInChildren<Renderer>() : null;
        if (look != null) s.WriteLine("  pointer on " + pointed.name + ": " + look.sharedMaterial.name);
        return s.ToString();
    }

    static bool isUnder(Transform t, Transform root)
    {
        for (Transform p = t.parent; p != null; p = p.parent) if (p == root) return true;
        return false;
    }
}
