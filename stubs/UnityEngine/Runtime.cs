// Stand-in for the Unity engine (not Unity's code): time, logging, render settings, prefs, the application,
// resources, inspector attributes, coroutine waits and the active scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// There is no setter, so scripts cannot change the fixed step as they can in Unity; it
        /// always equals the engine's frame time.
        /// </summary>
        public static float fixedDeltaTime { get { return Engine.FrameTime; } }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            deltaTime = time = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
        public static Color fogColor { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; }
        public static bool fog { get; set; }

        static RenderSettings() { Reset(); }

        internal static void Reset()
        {
            ambientLight = new Color(0.2f, 0.2f, 0.2f);
            fogColor = new Color(0.5f, 0.5f, 0.5f);
            fogStartDistance = 0f;
            fogEndDistance = 300f;
            fog = false;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory and hold only ints, so they are gone when the program exits, while
        /// Unity saves its prefs to disk and also stores floats and strings.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value) { ints[key] = value; }
        public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out int value) ? value : defaultValue; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public enum SystemLanguage { English, French, Spanish, Portuguese, Italian, German, Russian, Chinese, Finnish }

    // persistentDataPath and systemLanguage are the device's; the host may set them.
    public static class Application
    {
        public static string persistentDataPath { get; set; }
        public static SystemLanguage systemLanguage { get; set; }

        static Application() { Reset(); }

        internal static void Reset()
        {
            persistentDataPath = Path.Combine(Path.GetTempPath(), "persistent-data");
            Directory.CreateDirectory(persistentDataPath);
            systemLanguage = SystemLanguage.English;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text) { this.text = text; }
    }

    public class Sprite : Object { }

    // Loads from the Resources folder beside the program: a text file as a TextAsset, an image as a Sprite.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full), name = Path.GetFileName(full);
            if (name == "" || !Directory.Exists(folder)) return null;
            foreach (string file in Directory.GetFiles(folder, name + ".*"))
            {
                if (typeof(T) == typeof(TextAsset) && (file.EndsWith(".xml") || file.EndsWith(".txt")))
                    return new TextAsset(File.ReadAllText(file)) { name = name } as T;
                if (typeof(T) == typeof(Sprite) && file.EndsWith(".png"))
                    return new Sprite { name = name } as T;
            }
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal object wait;
        internal int frame;
        internal double until;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // The host names the loaded scene.
        public static string activeSceneName { get; set; } = "";

        public static Scene GetActiveScene() { return new Scene { name = activeSceneName }; }
    }
}
