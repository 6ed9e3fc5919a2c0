// Stand-in for the engine's Input: keys, named buttons and axes from the project's input settings, mouse and joysticks, all fed by the host, and the mouse messages to the collider under the pointer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadMinus, KeypadPlus,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Mouse0, Mouse1, Mouse2,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11,
    }

    public static class Input
    {
        /// <summary>One entry of the input settings: keys for a button or key axis, or a joystick or mouse axis.</summary>
        class Axis { public KeyCode[] positive = new KeyCode[0], negative = new KeyCode[0]; public int joystick, axis; public string mouse; }

        static readonly Dictionary<string, Axis> axes = ProjectSettings.lines("InputManager.txt").ToDictionary(l => l[0], l => parse(l[1]));
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static string[] joysticks = new string[0];
        static Dictionary<(int, int), float> joyAxes = new Dictionary<(int, int), float>();
        static Vector3 mouse, lastMouse;
        internal static GameObject pointed;
        static GameObject over, pressed;

        static Axis parse(string spec)
        {
            string[] parts = spec.Split(';').Select(p => p.Trim()).ToArray();
            Axis a = new Axis();
            string[] words = parts[0].Split(' ');
            if (words[0] == "keys")
            {
                a.positive = keys(parts.ElementAtOrDefault(1));
                a.negative = keys(parts.ElementAtOrDefault(2));
            }
            else if (words[0] == "mouse") a.mouse = words[1];
            else
            {
                // "joystick axis N" reads every joystick, "joystick J axis N" only the J-th.
                a.axis = int.Parse(words[words.Length - 1], CultureInfo.InvariantCulture);
                a.joystick = words.Length == 4 ? int.Parse(words[1], CultureInfo.InvariantCulture) : 0;
            }
            return a;
        }
        static KeyCode[] keys(string list)
        {
            if (string.IsNullOrEmpty(list)) return new KeyCode[0];
            return list.Split(',').Select(k => k.Trim().Replace(" ", "")).Select(k =>
                Enum.TryParse(k + "Arrow", true, out KeyCode arrow) ? arrow : (KeyCode)Enum.Parse(typeof(KeyCode), k, true)).ToArray();
        }

        // The host's side: what the player's devices do before a frame runs.
        public static void hostKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed && held.Remove(key)) up.Add(key);
        }
        public static void hostMouse(Vector3 position) { mouse = position; }
        /// <summary>The object under the pointer, as the renderer's geometry would find it.</summary>
        public static void hostPointer(GameObject under) { pointed = under; }
        public static void hostJoysticks(params string[] names) { joysticks = names; }
        public static void hostJoyAxis(int joystick, int axis, float value) { joyAxes[(joystick, axis)] = value; }
        /// <summary>The engine's mouse messages to the scripts on the collider under the pointer: enter and exit as it changes,
        /// down when Mouse0 goes down over it, drag while held, up to that same object on release.</summary>
        internal static void sendMouseEvents()
        {
            GameObject now = Physics.Raycast(new Ray(), out RaycastHit hit) ? hit.collider.gameObject : null;
            if (now != over)
            {
                if (over) over.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
                if (now) now.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
                over = now;
            }
            if (GetMouseButtonDown(0)) pressed = now;
            if (!pressed) return;
            pressed.SendMessage(GetMouseButtonDown(0) ? "OnMouseDown" : GetMouseButton(0) ? "OnMouseDrag" : "OnMouseUp", SendMessageOptions.DontRequireReceiver);
            if (!GetMouseButton(0)) pressed = null;
        }
        internal static void endFrame() { down.Clear(); up.Clear(); lastMouse = mouse; }
        internal static void reset()
        {
            held.Clear(); down.Clear(); up.Clear(); joyAxes.Clear();
            joysticks = new string[0]; mouse = lastMouse = Vector3.zero;
            pointed = over = pressed = null;
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool anyKeyDown { get { return down.Count > 0; } }

        public static bool GetButtonDown(string name) { return axes[name].positive.Any(GetKeyDown); }
        public static float GetAxisRaw(string name)
        {
            Axis a = axes[name];
            if (a.mouse != null) return a.mouse == "x" ? mouse.x - lastMouse.x : mouse.y - lastMouse.y;
            if (a.axis > 0)
                return joyAxes.Where(kv => kv.Key.Item2 == a.axis && (a.joystick == 0 || kv.Key.Item1 == a.joystick))
                    .Select(kv => kv.Value).DefaultIfEmpty(0f).OrderByDescending(Mathf.Abs).First();
            return (a.positive.Any(GetKey) ? 1f : 0f) - (a.negative.Any(GetKey) ? 1f : 0f);
        }
        public static float GetAxis(string name) { return GetAxisRaw(name); }
        public static string[] GetJoystickNames() { return joysticks; }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static Vector3 mousePosition { get { return mouse; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
    }
}
