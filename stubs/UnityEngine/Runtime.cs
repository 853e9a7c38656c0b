// Stand-in for Unity's runtime services (UnityEngine, UnityEngine.SceneManagement): Time, Input,
// Debug, Application, SceneManager and Resources, which reads Resources/ beside the binaries, and
// the assets it returns. Unity is a host these machines lack.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        /// <summary>The player presses a key for the coming frame.</summary>
        public static void Press(KeyCode key) => s_Down.Add(key);
        internal static void Clear() => s_Down.Clear();
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        /// <summary>
        /// GetKey answers exactly as GetKeyDown, from keys pressed for the coming frame, whereas in
        /// Unity it stays true on every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => s_Down.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        static string s_DataPath;
        /// <summary>Set by the player and the tests; by default a folder "save" in the working directory.</summary>
        public static string persistentDataPath
        {
            get { string p = s_DataPath ?? Path.GetFullPath("save"); Directory.CreateDirectory(p); return p; }
            set => s_DataPath = value;
        }
        public static void LoadLevel(string name) => Engine.LoadScene(name);
        public static void Quit() => Engine.QuitRequested = true;
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; internal set; }
    }

    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> Cache = new Dictionary<string, Object>();
        static string Root => Path.Combine(Engine.ContentRoot, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (Cache.TryGetValue(key, out Object cached)) return cached;
            string file = Path.Combine(Root, path);
            Object result = null;
            if ((type == typeof(GameObject) || type == typeof(Object)) && File.Exists(file + ".layout"))
                result = Layout.Build(File.ReadAllText(file + ".layout"), path).FirstOrDefault();
            else if ((type == typeof(TextAsset) || type == typeof(Object)) && File.Exists(file + ".txt"))
                result = new TextAsset(File.ReadAllText(file + ".txt")) { name = Path.GetFileName(path) };
            else if ((type == typeof(Sprite) || type == typeof(Object)) && File.Exists(file + ".png"))
                result = ReadSprite(file + ".png");
            if (result != null) Cache[key] = result;
            return result;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            // Only sprites are gathered, from PNG files in the folder, and any other type gives an
            // empty array. Unity instead loads every asset of the requested type.
            if (typeof(T) != typeof(Sprite) || !Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*.png")
                .OrderBy(f => Regex.Replace(Path.GetFileNameWithoutExtension(f), @"\d+", m => m.Value.PadLeft(10, '0')), StringComparer.Ordinal)
                .Select(f => (T)(Object)(Load<Sprite>(Path.GetRelativePath(Root, f)[..^4]))).ToArray();
        }

        static Sprite ReadSprite(string file)
        {
            byte[] b = File.ReadAllBytes(file);
            int W(int at) => (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
            return new Sprite { name = Path.GetFileNameWithoutExtension(file), rect = new Rect(0, 0, W(16), W(20)) };
        }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public float spread, maxDistance = 500;
        public AudioRolloffMode rolloffMode;
        /// <summary>
        /// Play and Stop do nothing and playOnAwake starts nothing, so no sound is produced, unlike
        /// Unity.
        /// </summary>
        public void Play() { }
        public void Stop() { }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>The name of the last state played.</summary>
        public string State { get; private set; }
        public void Play(string stateName) => State = stateName;
    }

    public class Animation : Behaviour { }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
