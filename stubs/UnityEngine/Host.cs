// Stand-in for the Unity engine, which is not here: time, input, screen, log, saved settings,
// resources and the Android bridge, written for this project. The host sets the input.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>time, deltaTime and timeSinceLevelLoad move by each frame's seconds × timeScale.</summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Space }

    public static class Input
    {
        private static readonly HashSet<string> held = new HashSet<string>();
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled;

        /// <summary>The host's call: holds or lets go of a key, by its name ("a", "space").</summary>
        public static void SetKey(string name, bool down)
        {
            if (down) held.Add(name); else held.Remove(name);
        }

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKey(KeyCode key) => GetKey(key.ToString().ToLowerInvariant());
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine($"[{Time.time:F2}] {message}"); }
        public static void LogError(object message) { Console.WriteLine($"[{Time.time:F2}] Error: {message}"); }
    }

    /// <summary>Saved settings, kept in memory, with the engine's defaults for missing keys.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    /// <summary>No art ships: a load gives a blank placeholder asset of that name.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            var asset = (T)Activator.CreateInstance(typeof(T));
            asset.name = path;
            return asset;
        }
    }

    public class AsyncOperation
    {
        public float progress;
        public bool allowSceneActivation = true;
    }

    public class WaitForEndOfFrame { }

    /// <summary>There is no Java side here: each call is written to the log and kept for the host to read.</summary>
    public class AndroidJavaObject
    {
        public readonly List<(string method, object[] args)> calls = new List<(string, object[])>();

        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log($"AndroidJavaObject.Call {methodName}({string.Join(", ", args)})");
            calls.Add((methodName, args));
        }
    }

    /// <summary>Invoke calls the C# method of that name, as the Java side calls back.</summary>
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            var method = GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                .First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            return method.Invoke(this, args) as AndroidJavaObject;
        }
    }
}
