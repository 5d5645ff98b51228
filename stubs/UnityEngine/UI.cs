// A plain stand-in for the Unity engine: UI controls and events; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) => calls += call;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Behaviour { public RectTransform rectTransform { get; } = new RectTransform(); }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    // Each control fires onValueChanged only when its value changes.
    public class Toggle : Behaviour
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn { get => on; set { if (on != value) onValueChanged.Invoke(on = value); } }
    }

    public class Slider : Behaviour
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        /// <summary>
        /// Unity's Slider clamps value to its minValue and maxValue; this stub stores any float it
        /// is given.
        /// </summary>
        public float value { get => current; set { if (current != value) onValueChanged.Invoke(current = value); } }
    }

    public class Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        int current;
        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public int value
        {
            get => current;
            set
            {
                value = Math.Clamp(value, 0, Math.Max(0, options.Count - 1));
                if (current != value) onValueChanged.Invoke(current = value);
            }
        }

        // The shown value is read from value; there is no caption to redraw.
        public void RefreshShownValue() { }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer { }
}
