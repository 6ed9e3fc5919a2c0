// Stand-in for the engine's UI, events and event system: graphics keep their values, controls keep their state and fire their events; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        /// <summary>
        /// Only listeners added from code are held here; Unity's UnityEvent also calls the
        /// persistent listeners set in the Inspector, which this stub does not have.
        /// </summary>
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
    }

    public abstract class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        static EventSystem _current;
        static int generation;

        /// <summary>The event system enabled last in the current run.</summary>
        public static EventSystem current
        {
            // Unity keeps a list of enabled event systems and has no run counter; here a value set
            // in an earlier run of the host reads as null.
            get { return generation == Host.generation ? _current : null; }
            set { _current = value; generation = Host.generation; }
        }
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

        void OnEnable() { current = this; }
        void OnDisable() { if (current == this) current = null; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    // Only so that the namespace exists for src's using directive.
    public enum TimeScope { Today, Week, AllTime }
}

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public SpriteState spriteState { get; set; }
        public Graphic targetGraphic { get; set; }
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; } = new ToggleEvent();
        public ToggleGroup group;
        bool on;

        /// <summary>A change fires onValueChanged; turning on first turns off the others of the group, and the
        /// last one on stays on unless the group allows switching off.</summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                bool grouped = group != null && isActiveAndEnabled;
                if (!value && grouped && !group.allowSwitchOff && !group.others(this).Any(t => t.isOn)) return;
                on = value;
                if (on && grouped) foreach (Toggle t in group.others(this)) t.isOn = false;
                onValueChanged.Invoke(on);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff { get; set; }

        internal Toggle[] others(Toggle toggle)
        {
            return FindObjectsOfType<Toggle>().Where(t => t.group == this && t != toggle && t.isActiveAndEnabled).ToArray();
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; } = new SliderEvent();
        public float minValue { get; set; } = 0f;
        public float maxValue { get; set; } = 1f;
        float v;

        /// <summary>Clamped to minValue..maxValue; a change fires onValueChanged.</summary>
        public float value
        {
            get { return v; }
            set
            {
                float c = Mathf.Clamp(value, minValue, maxValue);
                if (c == v) return;
                v = c;
                onValueChanged.Invoke(v);
            }
        }
    }
}
