// Stand-in for the Unity engine: time, input, the screen, the application, PlayerPrefs, logging,
// physics bodies, audio, assets and attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>The host's frames drive every clock; time and deltaTime follow timeScale, the others do not.</summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; }
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
            timeScale = 1f;
            frameCount = 0;
        }

        internal static void Advance(float delta)
        {
            frameCount++;
            unscaledDeltaTime = delta;
            realtimeSinceStartup += delta;
            deltaTime = delta * timeScale;
            time += deltaTime;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        public static Vector3 acceleration { get; internal set; }

        /// <summary>True in the frame the host released the key.</summary>
        public static bool GetKeyUp(KeyCode key) { return Host._keysUp.Contains(key); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class Application
    {
        /// <summary>A setting the host gives.</summary>
        public static string persistentDataPath { get; internal set; }
        public static string bundleIdentifier { get; internal set; }
        /// <summary>There is no store app here: the URL is logged and kept for the host to read.</summary>
        public static string lastOpenedURL { get; internal set; }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
            lastOpenedURL = url;
        }
    }

    /// <summary>Kept in a file under persistentDataPath, written by Save and read at the next run.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> _prefs;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, object> Prefs
        {
            get
            {
                if (_prefs == null)
                {
                    _prefs = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string[] entry in File.ReadAllLines(FilePath).Select(l => l.Split('\t')))
                        {
                            _prefs[entry[1]] = entry[0] == "int" ? (object)int.Parse(entry[2], CultureInfo.InvariantCulture)
                                : float.Parse(entry[2], CultureInfo.InvariantCulture);
                        }
                    }
                }
                return _prefs;
            }
        }

        internal static void Forget() { _prefs = null; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return Prefs.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object value;
            return Prefs.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
        }

        public static void SetInt(string key, int value) { Prefs[key] = value; }
        public static void SetFloat(string key, float value) { Prefs[key] = value; }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Prefs.Select(p => (p.Value is int ? "int" : "float") + "\t" + p.Key + "\t"
                + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
    }

    public enum ForceMode
    {
        Force = 0,
        VelocityChange = 2
    }

    /// <summary>No physics runs: the pose is set by the moves, and a velocity change adds to the velocity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.VelocityChange)
            {
                velocity += force;
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>Nothing is heard: what is played is recorded, so a run can see what sounded.</summary>
    public class AudioSource : Behaviour
    {
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>The stand-in's record: how many times Play or PlayOneShot was called.</summary>
        public int playCount { get; private set; }

        public void Play()
        {
            isPlaying = true;
            playCount++;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            playCount++;
        }

        public void Stop() { isPlaying = false; }
    }

    /// <summary>A blank placeholder for an art or sound asset.</summary>
    public class AudioClip : Object { }

    /// <summary>A blank placeholder for an art or sound asset.</summary>
    public class Sprite : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    /// <summary>AddComponent adds the required component first where the object lacks it.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
