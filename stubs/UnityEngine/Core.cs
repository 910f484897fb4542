// Stand-in for Unity's small value types and static services: Time, Input, KeyCode, Random, Mathf, Vector2, Vector3, Color, Resources, Debug, Application.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static int frameCount { get; internal set; }

        public static float time => (float)(frameCount * (double)Engine.FrameTime);

        /// <summary>
        /// Fixed at the engine's 0.02 s step; Unity's deltaTime and smoothDeltaTime follow real
        /// frame times.
        /// </summary>
        public static float deltaTime => Engine.FrameTime;

        public static float smoothDeltaTime => Engine.FrameTime;
    }

    public enum KeyCode { Escape, Z, X, C, V }

    public static class Input
    {
        internal static HashSet<KeyCode> pending = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Mathf
    {
        /// <summary>
        /// An empty list throws here; Unity's Mathf.Max returns 0 for it.
        /// </summary>
        public static int Max(params int[] values)
        {
            int max = values[0];

            foreach (int value in values)
            {
                max = value > max ? value : max;
            }

            return max;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        public Vector3(float x, float y)
            : this(x, y, 0f)
        {
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public static Color white => new Color(1f, 1f, 1f, 1f);

        public Color(float r, float g, float b)
            : this(r, g, b, 1f)
        {
        }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color Lerp(Color from, Color to, float t)
        {
            t = t < 0f ? 0f : t > 1f ? 1f : t;
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }

        // As in Unity, two colours are equal when they differ by less than a small tolerance.
        public static bool operator ==(Color x, Color y)
        {
            float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
            return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
        }

        public static bool operator !=(Color x, Color y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return other is Color color && this == color;
        }

        public override int GetHashCode()
        {
            // All colours share one hash here; Unity hashes the components.
            return 0;
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Engine.LoadAsset(path);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Output.WriteLine(message);
        }

        public static void LogException(System.Exception exception)
        {
            // Logs only type and message; Unity logs the whole exception with its stack trace.
            Log(exception.GetType().Name + ": " + exception.Message);
        }
    }

    public static class Application
    {
        public static string version => Engine.Version;

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }

        /// <summary>
        /// Prints the URL to the output instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url)
        {
            Engine.Output.WriteLine("open " + url);
        }
    }
}
