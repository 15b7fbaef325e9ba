// Stand-in for the Unity engine's value types, statics and components (UnityEngine), not Unity itself:
// vectors, quaternions about z, Mathf, Random, Time, Input, Application, PlayerPrefs, Screen, 2D bodies
// (moved by the engine's frame, no gravity or collision), colliders, animator, art, camera, audio.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        /// <summary>Moves toward target by at most maxDistanceDelta; a negative delta moves away.</summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            if (distance == 0f || (maxDistanceDelta >= 0f && distance <= maxDistanceDelta)) return target;
            return current + toTarget * (maxDistanceDelta / distance);
        }

        public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")"; }
    }

    /// <summary>Rotations about the z axis, all a 2D game turns by.</summary>
    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1f }; } }

        /// <summary>
        /// Only z is used; x and y are ignored, unlike Unity's Euler, which rotates about all three
        /// axes.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            double half = z * Math.PI / 360.0;
            return new Quaternion { z = (float)Math.Sin(half), w = (float)Math.Cos(half) };
        }

        public Vector3 eulerAngles
        {
            get
            {
                float degrees = (float)(Math.Atan2(z, w) * 360.0 / Math.PI);
                return new Vector3(0f, 0f, (degrees % 360f + 360f) % 360f);
            }
        }

        /// <summary>Looking along z, the turn that brings the y axis onto up; none when up has no x or y.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            // forward is ignored here, whereas Unity's LookRotation aligns the result's z axis
            // with it.
            if (upwards.x == 0f && upwards.y == 0f) return identity;
            return Euler(0f, 0f, (float)(Math.Atan2(-upwards.x, upwards.y) * 180.0 / Math.PI));
        }
    }

    public static class Mathf
    {
        public static float SmoothStep(float from, float to, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            t = t * t * (3f - 2f * t);
            return from + (to - from) * t;
        }
    }

    public static class Random
    {
        static System.Random source = new System.Random();
        public static void InitState(int seed) { source = new System.Random(seed); }
        public static int Range(int min, int max) { return max > min ? source.Next(min, max) : min; }
        public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static int frameCount;
        /// <summary>
        /// A fixed 0.02 s per frame times timeScale, whereas Unity measures the real time since the
        /// last frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f * timeScale; } }
        public static float time { get { return Engine.time; } }
    }

    public enum KeyCode { Escape }

    /// <summary>The host sets what happens in a frame; it reads true in that frame only.</summary>
    public static class Input
    {
        public static bool mouseDown, mouseUp, backKey;
        /// <summary>
        /// The button number is ignored, unlike Unity, which reports only the given mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return mouseDown; }
        public static bool GetMouseButtonUp(int button) { return mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && backKey; }
        internal static void Clear() { mouseDown = mouseUp = backKey = false; }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static bool runInBackground;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static void OpenURL(string url) { Engine.Log("url opened: " + url); }
        /// <summary>
        /// Only logs, whereas Unity's Quit closes the player.
        /// </summary>
        public static void Quit() { Engine.Log("quit"); }
    }

    /// <summary>Kept in memory; with a file, read from it on open and written back on every change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static void Open(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                values[f[1]] = f[0] == "int" ? int.Parse(f[2]) : (object)f[2];
        }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        static void Set(string key, object value)
        {
            values[key] = value;
            // Writes the file on every change, whereas Unity's PlayerPrefs writes to disk on Save
            // or when the application quits.
            if (file != null)
                File.WriteAllLines(file, values.Select(kv => (kv.Value is int ? "int" : "string") + "\t" + kv.Key + "\t" + kv.Value));
        }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Screen { public static int sleepTimeout; }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, gravityScale = 1f, mass = 1f;
        public void AddForce(Vector2 force) { velocity = velocity + force * (Time.deltaTime / mass); }
        public bool IsSleeping() { return velocity.x == 0f && velocity.y == 0f && angularVelocity == 0f; }
    }

    public class Collider2D : Behaviour { public bool isTrigger; }

    public class Collision2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider.transform; } }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class Animator : Behaviour
    {
        public string lastTrigger;
        public void SetTrigger(string name) { lastTrigger = name; }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { public Texture2D texture; }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component { public Material material; }
    public class SpriteRenderer : Renderer { public Sprite sprite; }
    public class Camera : Behaviour { public float orthographicSize = 5f; }
    public class ParticleSystem : Component
    {
        public bool isPlaying = true;
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Engine.Log("sound: " + name + (clip is null ? "" : " (" + clip.name + ")"));
        }

        public void Stop() { isPlaying = false; }
    }
}
