// Stand-in for the engine's platform services (UnityEngine): PlayerPrefs kept in a file, the
// application and screen settings the host gives, Debug printing, WWW over HttpClient, the Android
// bridge (no Android here), audio that records what plays, camera, canvas and sprites.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Written through to the file the host names on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>Reads the prefs kept in that file (none if it does not exist).</summary>
        public static void UseFile(string path)
        {
            file = path;
            values = new Dictionary<string, object>();
            if (!File.Exists(path)) { return; }
            foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(path)).RootElement.EnumerateObject())
            {
                values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString();
            }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }
        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetString(string key, string value) { values[key] = value; Save(); }
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void DeleteKey(string key) { values.Remove(key); Save(); }

        public static void Save()
        {
            if (file != null) { File.WriteAllText(file, JsonSerializer.Serialize(values)); }
        }
    }

    public static class Application
    {
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        public static string identifier = string.Empty;
        public static string version = string.Empty;

        /// <summary>Not supported here.</summary>
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod) { return false; }
    }

    public static class Screen
    {
        public static int width;
        public static int height;
        public static float dpi;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Really fetches its URL, and waits for the answer when it is made, so a coroutine
    /// that yields it goes on at the next frame; without an answer it ends with an error.</summary>
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>The host's setting: a request for a host named here goes to the address given
        /// (scheme, host and port), with its path and query.</summary>
        public static readonly Dictionary<string, string> addresses = new Dictionary<string, string>();

        public WWW(string url)
        {
            Uri uri = new Uri(url);
            if (addresses.TryGetValue(uri.Host, out string address)) { url = address + uri.PathAndQuery; }
            try { text = client.GetStringAsync(url).GetAwaiter().GetResult(); }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }

        public override bool keepWaiting { get { return false; } }
        public string error { get; private set; }
        public string text { get; private set; } = string.Empty;

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
    }

    /// <summary>No Android here: every static call answers the default value.</summary>
    public class AndroidJavaClass
    {
        public AndroidJavaClass(string className) { }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
    }

    /// <summary>Silent placeholder with a length.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = lengthSamples / (float)frequency };
        }
    }

    /// <summary>Records what it plays: the clip, and whether it is still playing in game time.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        double startedAt = double.NegativeInfinity;

        public bool isPlaying { get { return clip != null && Time.timeAsDouble < startedAt + clip.length; } }
        public void Play() { startedAt = Time.timeAsDouble; }
        public void Stop() { startedAt = double.NegativeInfinity; }
    }

    /// <summary>Screen and world points are the same here.</summary>
    public class Camera : Behaviour
    {
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class Canvas : Behaviour { }

    /// <summary>Blank placeholder art, known by its name.</summary>
    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
    }
}
