// Stand-in for the Unity engine (UnityEngine): values, assets, time, input, preferences, logging and
// the other engine services that the game's scripts call. Only the members the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        /// <summary>Seeds the generator, so a host can replay the same deals.</summary>
        public static int seed { set { random = new System.Random(value); } }
        /// <summary>An int in [min, max): max is exclusive.</summary>
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { Tab, LeftShift, RightShift, Return, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.down.Contains(key); }
        public static bool GetKey(KeyCode key) { return Engine.held.Contains(key); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Application
    {
        public static bool runInBackground { get; set; }
        public static bool isWebPlayer { get { return false; } }
        public static bool isEditor { get { return false; } }
        /// <summary>Loads a scene at the end of the frame, destroying the objects not kept.</summary>
        public static void LoadLevel(string name) { Engine.QueueLoad(name, false); }
        /// <summary>Loads a scene at the end of the frame, keeping the current objects.</summary>
        public static void LoadLevelAdditive(string name) { Engine.QueueLoad(name, true); }
    }

    public static class Security
    {
        // Only web players and the editor fetch a socket policy; this engine is neither.
        public static bool PrefetchSocketPolicy(string ip, int port, int timeout) { return true; }
    }

    public static class Resources
    {
        /// <summary>The asset the host registered under that path, else a blank sprite for a Sprite, else null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (Engine.assets.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset)) return asset;
            if (systemTypeInstance == typeof(Sprite)) return new Sprite { name = path };
            return null;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float pitch { get; set; } = 1f;
        /// <summary>There is no sound device: the last clip played is kept.</summary>
        public AudioClip lastPlayed { get; private set; }
        public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; } = "";
    }
}
