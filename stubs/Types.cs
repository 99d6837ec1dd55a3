// Stand-in for the Unity engine, which no registry serves: its values, time, input, settings,
// camera, sound and 2D bodies, as far as the scripts, the host and the tests use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public Vector2 normalized
        {
            get
            {
                var length = (float) Math.Sqrt(x * x + y * y);
                return length == 0 ? zero : new Vector2(x / length, y / length);
            }
        }

        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);

        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;

        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override bool Equals(object o) => o is Vector2 v && this == v;

        public override int GetHashCode() => (x, y).GetHashCode();
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 down => new Vector3(0, -1, 0);

        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
    }

    /// <summary>
    /// Holds only a turn about z, the one turn a 2D game makes.
    /// </summary>
    public struct Quaternion
    {
        internal float angle;

        public Vector3 eulerAngles => new Vector3(0, 0, angle);
    }

    public class HideInInspector : Attribute
    {
    }

    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 × 1920, whereas Unity reports the real screen size.
        /// </summary>
        public static int width = 1080;

        public static int height = 1920;
    }

    public struct Touch
    {
        public int fingerId;
    }

    /// <summary>
    /// One finger, set by the host: Press puts it down, Lift ends it, which the scripts see in the
    /// next frame.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;

        internal static bool overUI;

        private static bool held, ended;

        public static int touchCount => held || ended ? 1 : 0;

        /// <summary>
        /// Any index gives a Touch with fingerId 0; Unity throws for an index past touchCount.
        /// </summary>
        public static Touch GetTouch(int index) => new Touch();

        /// <summary>
        /// The button number is ignored, so every button reads as the one finger.
        /// </summary>
        public static bool GetMouseButton(int button) => held;

        public static bool GetMouseButtonUp(int button) => ended;

        public static void Press(float x, float y, bool overUI)
        {
            mousePosition = new Vector3(x, y, 0);
            held = true;
            Input.overUI = overUI;
        }

        public static void Lift()
        {
            ended = held;
            held = false;
        }

        internal static void EndFrame()
        {
            ended = false;
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>
    /// Kept in memory; Save writes them to a file in the working folder, read back on first use.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string file = "PlayerPrefs.txt";

        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));

        public static void DeleteAll() => values = new Dictionary<string, int>();
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// This saves and raises quitting but leaves the process running, unlike a Unity player,
        /// which exits. The host stops its loop on the event.
        /// </summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            quitting?.Invoke();
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault();

        // Orthographic: the screen's centre is the camera's position, its height 2 × orthographicSize.
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            var unit = 2 * orthographicSize / Screen.height;
            var centre = transform.position;
            return new Vector3(centre.x + (point.x - Screen.width / 2f) * unit, centre.y + (point.y - Screen.height / 2f) * unit, centre.z + point.z);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    /// <summary>
    /// Plays nothing: it prints the clip's name, unless the volume is 0.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            if (AudioListener.volume != 0)
            {
                Console.WriteLine("♪ " + clip.name);
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}
