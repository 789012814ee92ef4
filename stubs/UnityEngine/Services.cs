// Stand-in for the Unity engine's services: time, input, saved preferences, scene loading, the web, logging.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>Scaled seconds since the last frame; in FixedUpdate, the fixed step.</summary>
        public static float deltaTime;
    }

    public enum KeyCode { F5, F6, F10 }

    public static class Input
    {
        /// <summary>The keys held down this frame, and the device's tilt: both set by the start.</summary>
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static Vector3 acceleration;
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    /// <summary>Kept in the file PlayerPrefs.txt of the working folder, one key=value a line, as the device keeps them.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> saved;

        static Dictionary<string, int> All => saved ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => All.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            All[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            All.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(file, All.Select(p => p.Key + "=" + p.Value));
    }

    public static class Application
    {
        public static bool isWebPlayer => false;
        public static int loadedLevel => Engine.loadedLevel;

        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.Load(Engine.SceneIndex(name));

        public static AsyncOperation LoadLevelAsync(int index)
        {
            var load = new AsyncOperation { level = index };
            Engine.loads.Add(load);
            return load;
        }

        public static void OpenURL(string url) => Console.WriteLine("open: " + url);

        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }
    }

    public class YieldInstruction
    {
        internal virtual bool done => true;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        readonly double until;
        public WaitForSeconds(float seconds) { until = Engine.time + seconds; }
        internal override bool done => Engine.time + 1e-6 >= until;
    }

    /// <summary>Loading rises a quarter a frame; the frame after it reaches 1 the new scene replaces the old one.</summary>
    public sealed class AsyncOperation : YieldInstruction
    {
        internal int level;
        public float progress;
        internal override bool done => progress >= 1;
    }

    /// <summary>A real HTTP GET, answered before the constructor returns; a coroutine that yields it goes on the next frame.</summary>
    public sealed class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public readonly string error;
        public readonly byte[] bytes = new byte[0];

        public WWW(string url)
        {
            try { bytes = http.GetByteArrayAsync(url).Result; }
            catch (AggregateException e) { error = e.InnerException.Message; }
        }

        public string data => Encoding.UTF8.GetString(bytes);

        /// <summary>The texture takes the PNG's size; what is no PNG gives Unity's 8 by 8 question-mark image.</summary>
        public void LoadImageIntoTexture(Texture2D texture)
        {
            bool png = bytes.Length > 24 && Encoding.ASCII.GetString(bytes, 1, 3) == "PNG";
            texture.width = png ? BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)) : 8;
            texture.height = png ? BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20)) : 8;
        }
    }

    public sealed class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public override string name => "texture " + width + "x" + height;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log: " + message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public sealed class HideInInspector : Attribute { }
}
