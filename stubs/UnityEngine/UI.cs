// Stand-in for the Unity engine: the UI controls and TextMeshPro texts that the scripts use. Nothing
// is drawn; the host's part reads their state and calls their events for a click or a change.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (Action call in listeners.ToArray())
                call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<Action<T0>> listeners = new List<Action<T0>>();

        public void AddListener(Action<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg)
        {
            foreach (Action<T0> call in listeners.ToArray())
                call(arg);
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        /// <summary>The host's part invokes it for a click.</summary>
        public readonly UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Component
    {
        float current;
        public float maxValue = 1;
        public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>Setting a different number fires onValueChanged.</summary>
        public float value
        {
            get { return current; }
            set
            {
                if (value == current)
                    return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_Dropdown : Component
    {
        int current;
        public readonly List<string> options = new List<string>();
        public readonly UnityEvent<int> onValueChanged = new UnityEvent<int>();
        /// <summary>What the closed dropdown shows: the chosen option.</summary>
        public string caption { get; private set; } = "";

        /// <summary>Kept within the options; a change shows it and fires onValueChanged.</summary>
        public int value
        {
            get { return current; }
            set
            {
                value = Math.Max(0, Math.Min(value, options.Count - 1));
                if (value == current)
                    return;
                current = value;
                RefreshShownValue();
                onValueChanged.Invoke(value);
            }
        }

        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> options) => this.options.AddRange(options);
        public void RefreshShownValue() => caption = current < options.Count ? options[current] : "";
    }
}
