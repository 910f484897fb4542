// Stand-in seam for what the Unity player does and Unity has no public member for: the scene's objects, running frames,
// pressing a key, registering a placeholder asset, where output and saved prefs go, and tearing the scene down.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        public static TextWriter Output = Console.Out;
        public static string PrefsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "UltimateHexagon", "PlayerPrefs.txt");
        public static string Version = "1.0";
        public static bool QuitRequested;

        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        private static readonly List<GameObject> destroys = new List<GameObject>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null).ToList();

        public static void RegisterAsset(string path, Object asset)
        {
            if (asset is GameObject prefab)
            {
                Remove(prefab);
            }

            assets[path] = asset;
        }

        internal static Object LoadAsset(string path)
        {
            return assets.TryGetValue(path, out Object asset) ? asset : null;
        }

        public static void PressKey(KeyCode key)
        {
            Input.pending.Add(key);
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));

            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Frame();
            }
        }

        public static void Reset()
        {
            foreach (GameObject root in Roots)
            {
                DestroyNow(root);
            }

            objects.Clear();
            assets.Clear();
            destroys.Clear();
            coroutines.Clear();
            touching.Clear();
            Input.pending.Clear();
            Input.down.Clear();
            Time.frameCount = 0;
            QuitRequested = false;
            PlayerPrefs.values = null;
        }

        internal static void Add(GameObject gameObject)
        {
            gameObject.inScene = true;
            objects.Add(gameObject);
        }

        private static void Remove(GameObject gameObject)
        {
            gameObject.inScene = false;
            objects.Remove(gameObject);

            foreach (Transform child in gameObject.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        internal static void ActivationChanged(GameObject gameObject, bool was)
        {
            bool now = gameObject.activeInHierarchy;

            if (!was && now)
            {
                Activate(gameObject);
            }
            else if (was && !now)
            {
                Deactivate(gameObject);
            }
        }

        internal static void Activate(GameObject gameObject)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Wake();
            }

            foreach (Transform child in gameObject.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject);
                }
            }
        }

        private static void Deactivate(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Sleep();
            }

            foreach (Transform child in gameObject.transform.children.ToList())
            {
                Deactivate(child.gameObject);
            }
        }

        internal static void ScheduleDestroy(GameObject gameObject)
        {
            destroys.Add(gameObject);
        }

        private static void DestroyNow(GameObject gameObject)
        {
            if (gameObject.destroyed)
            {
                return;
            }

            if (gameObject.activeInHierarchy)
            {
                Deactivate(gameObject);
            }

            foreach (Transform child in gameObject.transform.children.ToList())
            {
                DestroyNow(child.gameObject);
            }

            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>())
            {
                if (behaviour.awoken)
                {
                    behaviour.Send("OnDestroy");
                }
            }

            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
            }

            gameObject.destroyed = true;
            gameObject.transform.Attach(null);
            objects.Remove(gameObject);
        }

        private static List<T> Live<T>() where T : Behaviour
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(b => b.enabled).ToList();
        }

        /// <summary>
        /// Each frame here sends Start and Update, runs coroutines and destroys; this loop has no
        /// FixedUpdate or LateUpdate step, which Unity's player runs.
        /// </summary>
        private static void Frame()
        {
            Time.frameCount++;
            Input.down = new HashSet<KeyCode>(Input.pending);
            Input.pending.Clear();

            Triggers();

            List<MonoBehaviour> behaviours = Live<MonoBehaviour>();

            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }

            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.isActiveAndEnabled)
                {
                    behaviour.Send("Update");
                }
            }

            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.atEndOfFrame && coroutine.frame < Time.frameCount && Time.time >= coroutine.resumeAt)
                {
                    coroutine.Advance();
                }
            }

            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.atEndOfFrame)
                {
                    coroutine.Advance();
                }
            }

            coroutines.RemoveAll(c => c.done);
            Input.down.Clear();

            foreach (GameObject gameObject in destroys.ToList())
            {
                DestroyNow(gameObject);
            }

            destroys.Clear();
        }

        /// <summary>
        /// Only OnTriggerEnter2D is sent; Unity also sends OnTriggerStay2D and OnTriggerExit2D, and
        /// only when one of the pair has a Rigidbody2D, which is not checked here.
        /// </summary>
        private static void Triggers()
        {
            List<BoxCollider2D> boxes = Live<BoxCollider2D>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();

            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i];
                    BoxCollider2D b = boxes[j];

                    if ((a.isTrigger || b.isTrigger) && a.Overlaps(b))
                    {
                        now.Add((a, b));

                        if (!touching.Contains((a, b)))
                        {
                            Touch(a, b);
                            Touch(b, a);
                        }
                    }
                }
            }

            touching = now;
        }

        private static void Touch(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.isActiveAndEnabled)
                {
                    behaviour.Send("OnTriggerEnter2D", other);
                }
            }
        }
    }
}
