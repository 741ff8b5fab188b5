// A stand-in for the Unity engine's UI and events, not the engine: it draws nothing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Slider : Component
    {
        private float current;
        public float minValue = 0;
        public float maxValue = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>
        /// Held within minValue and maxValue; a change is sent to onValueChanged.
        /// </summary>
        public float value
        {
            get { return current; }
            set
            {
                float v = Math.Clamp(value, minValue, maxValue);
                if(v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T>(T arg);

    public class UnityEvent<T>
    {
        private readonly List<UnityAction<T>> listeners = new List<UnityAction<T>>();

        public void AddListener(UnityAction<T> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T arg)
        {
            foreach(var listener in listeners.ToArray()) listener(arg);
        }
    }
}

namespace UnityEngine.Device
{
    /// <summary>
    /// Nothing here is called; it lets a script's using of this namespace compile.
    /// </summary>
    public static class SystemInfo
    {
    }
}
