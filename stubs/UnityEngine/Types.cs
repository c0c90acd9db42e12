/*
 * Stand-in for the Unity engine's value types and services (namespace UnityEngine, with
 * UnityEngine.Analytics): vectors, colours, Mathf, Random, Time (a fixed 1/60 s step), Screen,
 * Input (filled by the host for one frame), Camera, Application, Resources, Ping, Debug and the
 * blank placeholders for sprites, sounds, particles and renderers, which only keep what is set on
 * them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : zero; }
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator *(float d, Vector3 a)
        {
            return a * d;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", x, y);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            // x and y are dropped here, unlike Unity's Rect, which keeps its position.
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0, so every run draws the same numbers, unlike Unity, which seeds itself
        /// anew at start-up.
        /// </summary>
        private static readonly System.Random random = new System.Random(0);

        /// <summary>The integer form leaves out its maximum.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // NextDouble is below 1, so max itself never comes out, unlike Unity's float Range,
            // which includes max.
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        internal static double now;

        public static float deltaTime
        {
            // A fixed 1/60 s whatever real time passed, where Unity gives the measured frame time.
            get { return 1f / 60f; }
        }

        public static float time
        {
            get { return (float)now; }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 x 1920 portrait screen here, where Unity reports the device's real size.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout;
    }

    public enum TouchPhase
    {
        Moved = 1,
        Ended = 3
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    /// <summary>What the player did this frame; the host fills it, and it is cleared after the frame.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static bool mouseUp;
        public static KeyCode keyDown;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }

        internal static void Clear()
        {
            touches = new Touch[0];
            mouseUp = false;
            keyDown = KeyCode.None;
        }
    }

    /// <summary>An orthographic camera over Screen.width x Screen.height pixels.</summary>
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;

        public static Camera main
        {
            // The first active camera among the engine's objects, where Unity picks the enabled
            // camera tagged MainCamera.
            get { return Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.isActiveAndEnabled); }
        }

        private float UnitsPerPixel
        {
            get { return 2 * orthographicSize / Screen.height; }
        }

        /// <summary>
        /// Treats every camera as orthographic and unrotated, and keeps p.z as the world z. Unity
        /// instead places the point p.z units in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return new Vector3(transform.position.x + (p.x - Screen.width / 2f) * UnitsPerPixel,
                transform.position.y + (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            return new Vector3((p.x - transform.position.x) / UnitsPerPixel + Screen.width / 2f,
                (p.y - transform.position.y) / UnitsPerPixel + Screen.height / 2f);
        }
    }

    public enum SystemLanguage
    {
        English = 10,
        Russian = 30
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host ends when it sees it.</summary>
        public static bool quitRequested;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English; }
        }

        public static void Quit()
        {
            Console.WriteLine("quit");
            quitRequested = true;
        }

        /// <summary>Prints the address; the app then pauses and resumes, as when the player comes back from the browser.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
            Engine.pausePending = true;
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes;
    }

    /// <summary>Reads the Resources folder beside the program, or GAME_RESOURCES_DIR.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, TextAsset> assets = new Dictionary<string, TextAsset>();

        private static string Folder
        {
            get { return Environment.GetEnvironmentVariable("GAME_RESOURCES_DIR") ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        private static TextAsset Read(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            if (!assets.TryGetValue(name, out TextAsset asset))
            {
                // Every file becomes a TextAsset of raw bytes, so Load or LoadAll of a Sprite or
                // AudioClip returns nothing here, unlike Unity.
                asset = new TextAsset { name = name, bytes = File.ReadAllBytes(file) };
                assets[name] = asset;
            }
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            string file = Directory.GetFiles(Folder, path + ".*").FirstOrDefault();
            return file == null ? null : Read(file) as T;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return Directory.GetFiles(Path.Combine(Folder, path)).OrderBy(f => f, StringComparer.Ordinal).Select(Read).OfType<T>().ToArray();
        }
    }

    public class Sprite : Object
    {
        public Rect textureRect
        {
            // Always 100 x 100, whatever the sprite, unlike Unity's real texture rectangle.
            get { return new Rect(0, 0, 100, 100); }
        }
    }

    public class AudioClip : Object
    {
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public bool flipX;
        public bool flipY;
    }

    public class ParticleSystem : Component
    {
        /// <summary>How many particles were emitted in all.</summary>
        public int emitted;

        public void Emit(int count)
        {
            emitted += count;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Only sets the flag; here isPlaying stays true until Stop, whereas in Unity it turns
            // false when the clip ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>A real ICMP echo, sent to GAME_PING_HOST (default 127.0.0.1) whatever address the caller names.</summary>
    public class Ping
    {
        private readonly System.Threading.Tasks.Task<System.Net.NetworkInformation.PingReply> reply;

        /// <summary>Sends the echo in the background; its own time-out is longer than the game's 2 s, so the game's decides.</summary>
        public Ping(string address)
        {
            string host = Environment.GetEnvironmentVariable("GAME_PING_HOST") ?? "127.0.0.1";
            reply = new System.Net.NetworkInformation.Ping().SendPingAsync(host, 5000);
        }

        /// <summary>Waits for the echo at most one frame's time (1/60 s), as the host's frames run faster than real time.</summary>
        public bool isDone
        {
            get { return ((IAsyncResult)reply).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(1 / 60f)); }
        }

        public int time
        {
            get { return reply.IsCompletedSuccessfully && reply.Result.Status == System.Net.NetworkInformation.IPStatus.Success ? (int)reply.Result.RoundtripTime : -1; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("log " + message);
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("analytics " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
