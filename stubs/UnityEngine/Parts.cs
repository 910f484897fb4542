// Stand-in for Unity's scene parts the game uses: 2D box triggers, particle systems, sprites, sounds and saved prefs.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;

            // Only raw sizes and positions are compared, so the transform's scale and rotation
            // play no part here, unlike Unity, where a box collider scales and turns with its
            // transform.
            return System.Math.Abs(a.x - b.x) * 2f < size.x + other.size.x && System.Math.Abs(a.y - b.y) * 2f < size.y + other.size.y;
        }
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play and Stop ignore their arguments and only flip isPlaying in this stub, while Unity's
        /// also reach child particle systems.
        /// </summary>
        public void Play(bool withChildren = true)
        {
            isPlaying = true;
        }

        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            isPlaying = false;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip audioClip)
        {
            if (!mute && audioClip != null)
            {
                Engine.Output.WriteLine("sound " + audioClip.name);
            }
        }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(Engine.PrefsFile)
                        ? File.ReadAllLines(Engine.PrefsFile).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
                        : new Dictionary<string, int>();
                }

                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Engine.PrefsFile)));
            File.WriteAllLines(Engine.PrefsFile, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
