// A stand-in for the Unity engine, not the engine: the application, its log, input and JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Raised by Quit; the host ends on it.
        /// </summary>
        public static event Action quitting;

        /// <summary>
        /// A folder under the user's home by default; the host and tests may set it.
        /// </summary>
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "game");

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message == null ? "Null" : message.ToString());
        }
    }

    /// <summary>
    /// Public fields only, as the engine's serializer writes them.
    /// </summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } },
        };

        private static void FieldsOnly(JsonTypeInfo info)
        {
            if(info.Kind != JsonTypeInfoKind.Object) return;
            for(int i = info.Properties.Count - 1; i >= 0; i--)
            {
                if(!(info.Properties[i].AttributeProvider is FieldInfo)) info.Properties.RemoveAt(i);
            }
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public enum KeyCode
    {
        Z,
        X,
        Return,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow,
    }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> last = new HashSet<KeyCode>();

        /// <summary>
        /// For the host: the keys held from now on; the ones held until now become the last step's.
        /// </summary>
        public static void SetKeys(params KeyCode[] keys)
        {
            last = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !last.Contains(key);
        }

        /// <summary>
        /// -1, 0 or 1 from the arrow keys held; right and up are +1.
        /// </summary>
        public static float GetAxisRaw(string axisName)
        {
            return axisName == "Horizontal" ? Axis(KeyCode.RightArrow, KeyCode.LeftArrow) : Axis(KeyCode.UpArrow, KeyCode.DownArrow);
        }

        private static float Axis(KeyCode plus, KeyCode minus)
        {
            return (held.Contains(plus) ? 1 : 0) - (held.Contains(minus) ? 1 : 0);
        }
    }
}
