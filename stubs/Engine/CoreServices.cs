// Stand-in for the engine's services: Time, Debug, Application, PlayerPrefs, JsonUtility, Resources, and Instantiate's cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Reads the project's settings files (ProjectSettings/*.txt beside the game's assembly): "key: value" lines.</summary>
    internal static class ProjectSettings
    {
        internal static IEnumerable<string[]> lines(string file)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", file);
            return File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#"))
                .Select(l => l.Split(':', 2).Select(p => p.Trim()).ToArray());
        }
    }

    public static class Time
    {
        static readonly float step = float.Parse(ProjectSettings.lines("TimeManager.txt").First(l => l[0] == "Fixed Timestep")[1], CultureInfo.InvariantCulture);
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = step;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Here this is the sum of the fixed steps advanced so far, while Unity reports real
        /// wall-clock seconds since startup.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }

        internal static void advance()
        {
            frameCount++;
            // Each frame here lasts exactly fixedDeltaTime, so deltaTime is always fixedDeltaTime
            // times timeScale, while Unity measures the real time between frames.
            unscaledDeltaTime = fixedDeltaTime;
            deltaTime = fixedDeltaTime * timeScale;
            unscaledTime += unscaledDeltaTime;
            time += deltaTime;
        }
        internal static void reset()
        {
            timeScale = 1f; fixedDeltaTime = step; deltaTime = unscaledDeltaTime = time = unscaledTime = 0f; frameCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = ".";
        public static void Quit() { Host.quitRequested = true; }
        /// <summary>
        /// This only logs the URL, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        /// <summary>
        /// This always returns true, while Unity returns false for a level index that is not in the
        /// build.
        /// </summary>
        public static bool CanStreamedLevelBeLoaded(int levelIndex) { return true; }
        /// <summary>
        /// This only logs the name and writes no file, while Unity saves a PNG.
        /// </summary>
        public static void CaptureScreenshot(string filename) { Debug.Log("CaptureScreenshot " + filename); }
    }

    /// <summary>Kept in prefs.json under the player's folder; a value is read back only as the type it was stored as.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> data = new Dictionary<string, JsonElement>();
        static string file { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

        internal static void load()
        {
            data = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
        }
        static void set(string key, string kind, object v) { data[key] = JsonSerializer.SerializeToElement(new object[] { kind, v }); }
        static T get<T>(string key, string kind, T defaultValue)
        {
            return data.TryGetValue(key, out JsonElement e) && e[0].GetString() == kind ? e[1].Deserialize<T>() : defaultValue;
        }
        public static void SetInt(string key, int value) { set(key, "int", value); }
        public static void SetFloat(string key, float value) { set(key, "float", value); }
        public static void SetString(string key, string value) { set(key, "string", value); }
        public static int GetInt(string key, int defaultValue = 0) { return get(key, "int", defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return get(key, "float", defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return get(key, "string", defaultValue); }
        public static bool HasKey(string key) { return data.ContainsKey(key); }
        public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(data)); }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// This fills public fields and properties, while Unity's JsonUtility fills only fields,
        /// including private ones marked SerializeField.
        /// </summary>
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public static class Resources
    {
        /// <summary>The project ships no assets, so there are none to load.</summary>
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
        /// <summary>The objects of the scene, active or not, and the prefabs.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Component { return Host.allObjects().SelectMany(g => g.components).OfType<T>().ToArray(); }
    }

    /// <summary>Instantiate: a deep clone of an object's tree whose inner references point at the clone's own objects.</summary>
    internal static class Cloner
    {
        internal static Object clone(Object original, Transform parent)
        {
            GameObject root = original as GameObject ?? (original as Component)?.gameObject;
            if (root == null) return original.cloneAsset();
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool was = Host.loading;
            Host.loading = true;
            GameObject copy;
            try
            {
                copy = cloneTree(root, map);
                copy.name = root.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> kv in map.ToArray())
                    if (kv.Key is Component c) copyFields(c, (Component)kv.Value, map);
                if (parent != null) copy.transform.SetParent(parent, false);
            }
            finally { Host.loading = was; }
            if (copy.activeInHierarchy) Host.activate(copy);
            return map[original];
        }

        static GameObject cloneTree(GameObject g, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(g.name);
            map[g] = copy;
            copy.tag = g.tag; copy.layer = g.layer; copy.self = g.self;
            foreach (Component c in g.components)
            {
                Component n = c is Transform ? (c is RectTransform ? copy.AddComponent<RectTransform>() : copy.transform) : copy.AddComponent(c.GetType());
                map[c] = n;
            }
            Transform t = copy.transform;
            t.localPosition = g.transform.localPosition; t.localRotation = g.transform.localRotation; t.localScale = g.transform.localScale;
            foreach (Transform child in g.transform.children)
                cloneTree(child.gameObject, map).transform.SetParent(t, false);
            return copy;
        }

        static void copyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Transform) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    bool serialized = (f.IsPublic && (f.Attributes & FieldAttributes.NotSerialized) == 0) || f.IsDefined(typeof(SerializeField));
                    if ((t.Assembly == typeof(Object).Assembly && t != typeof(MonoBehaviour)) || serialized) f.SetValue(to, remap(f.GetValue(from), map));
                }
            if (from is RectTransform r) { RectTransform n = (RectTransform)to; n.sizeDelta = r.sizeDelta; n.anchorMin = r.anchorMin; n.anchorMax = r.anchorMax; n.pivot = r.pivot; }
        }

        static object remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            if (v is Array a)
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(remap(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList list && v.GetType().IsGenericType && !(v is string))
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) n.Add(remap(item, map));
                return n;
            }
            return v;
        }
    }
}
