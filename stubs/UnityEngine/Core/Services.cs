// Stand-in of Unity's static services for the headless build: Time, Debug, Application, Screen, Input, LayerMask, PlayerPrefs, ScriptableObject, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Time
    {
        internal const float fixedStep = 1f / 60f;
        public static float timeScale = 1f;
        /// <summary>
        /// A fixed step of one sixtieth of a second scaled by timeScale, whereas Unity measures the
        /// real length of the last frame.
        /// </summary>
        public static float deltaTime => fixedStep * timeScale;
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>
        /// realtimeSinceStartup also moves by that fixed step each frame instead of reading the
        /// wall clock as Unity does.
        /// </summary>
        internal static void Advance() { time += deltaTime; realtimeSinceStartup += fixedStep; frameCount++; }
    }

    public static class Debug
    {
        static readonly object gate = new();
        static void Write(string s) { lock (gate) Console.WriteLine(s); }
        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Write("Warning: " + message);
        public static void LogError(object message) => Write("Error: " + message);
        public static void LogException(Exception e) => Write("Exception: " + e);
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, Japanese, Korean, Russian, French, Unknown }

    public static class Application
    {
        public static string dataPath { get; internal set; } = ".";
        public static string streamingAssetsPath { get; internal set; } = "StreamingAssets";
        public static string persistentDataPath { get; internal set; } = ".";
        public static bool isPlaying => true;
        /// <summary>
        /// Fixed to ChineseSimplified unless assigned, whereas Unity reports the operating system's
        /// language.
        /// </summary>
        public static SystemLanguage systemLanguage = SystemLanguage.ChineseSimplified;
        /// <summary>
        /// Only logs and raises a flag here, whereas Unity's player shuts down.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Input
    {
        static bool pending, pendingDown, down, prevDown;
        static Vector3 pendingPos;
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 ever reads as pressed and touchCount is always 0, unlike Unity, where
        /// buttons 1 and 2 are the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down && !prevDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && !down && prevDown;
        public static bool GetMouseButton(int button) => button == 0 && down;
        public static int touchCount => 0;
        /// <summary>The start program sets the pointer for the next frame.</summary>
        public static void SetPointer(Vector3 position, bool pressed) { pending = true; pendingDown = pressed; pendingPos = position; }
        internal static void BeginFrame()
        {
            prevDown = down;
            if (!pending) return;
            pending = false; down = pendingDown; mousePosition = pendingPos;
        }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new() { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        public int value;
        /// <summary>
        /// An unknown name is added as a new layer here, whereas Unity returns -1 for it.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            lock (names)
            {
                int i = names.IndexOf(layerName);
                if (i >= 0) return i;
                names.Add(layerName);
                return names.Count - 1;
            }
        }
        public static string LayerToName(int layer) { lock (names) return layer >= 0 && layer < names.Count ? names[layer] : ""; }
        public static int GetMask(params string[] layerNames) { int m = 0; foreach (var n in layerNames) m |= 1 << NameToLayer(n); return m; }
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
    }

    /// <summary>Kept in persistentDataPath/prefs.json, written at each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> data;
        static string File => Path.Combine(Application.persistentDataPath, "prefs.json");
        static Dictionary<string, JsonElement> Data
        {
            get
            {
                if (data != null) return data;
                data = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File)) : new();
                return data;
            }
        }
        static void Set(string key, object v) { lock (File) { Data[key] = JsonSerializer.SerializeToElement(v); Save(); } }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Data));
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        /// <summary>
        /// Only runs the constructor, whereas Unity's CreateInstance also calls Awake and OnEnable.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    /// <summary>The script's place in the execution order (lower runs first; the default is 0), as Unity's script execution order.</summary>
    [AttributeUsage(AttributeTargets.Class)] public class DefaultExecutionOrder : Attribute { public DefaultExecutionOrder(int order) { this.order = order; } public int order { get; } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
        public int order { get; set; }
    }
}
