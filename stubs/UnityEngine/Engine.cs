// Stand-in for the engine's player loop, not the engine itself: the host registers its scenes and
// runs frames; Time, Application and PlayerPrefs as src/ calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invoke
        {
            public MonoBehaviour owner;
            public string method;
            public float at, rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static string sceneToLoad;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float at, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static int frame;

        /// <summary>The host's scene: Application.LoadLevel(name) runs build.</summary>
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>One frame of the given length (in real seconds).</summary>
        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.started && b.gameObject.live))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.started && b.gameObject.live))
            {
                Send(b, "Update");
            }
            foreach (var c in coroutines.ToList().Where(c => c.frame < frame && Time.time >= c.at))
            {
                if (c.owner.gameObject.live)
                {
                    coroutines.Remove(c);
                    Step(c.owner, c.routine);
                }
            }
            foreach (Invoke i in invokes.ToList())
            {
                while (i.owner.gameObject.live && Time.time >= i.at)
                {
                    i.at += i.rate;
                    Send(i.owner, i.method);
                }
            }
            // Bodies move here, after Update and coroutines, whereas Unity steps 2D physics in its
            // fixed-time loop before Update.
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
            {
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            Triggers();
            foreach (var d in destroys.Where(d => Time.time >= d.at).ToList())
            {
                destroys.Remove(d);
                Kill(d.obj);
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject g in objects.Where(g => g.transform.parent is null && !g.kept).ToList())
                {
                    Kill(g);
                }
                scenes[name]();
            }
        }

        /// <summary>Sends OnTriggerEnter2D to both objects of every pair of boxes that begins to overlap.</summary>
        static void Triggers()
        {
            var boxes = Live<BoxCollider2D>();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var pair = (boxes[i], boxes[j]);
                    // Any two overlapping boxes trigger here, with no Rigidbody2D or trigger flag
                    // needed, unlike Unity, which calls OnTriggerEnter2D only when one collider is
                    // a trigger and one object has a Rigidbody2D.
                    if (boxes[i].Overlaps(boxes[j]) && now.Add(pair) && !touching.Contains(pair))
                    {
                        SendToAll(boxes[i].gameObject, "OnTriggerEnter2D", boxes[j]);
                        SendToAll(boxes[j].gameObject, "OnTriggerEnter2D", boxes[i]);
                    }
                }
            }
            touching = now;
        }

        /// <summary>Sends a message to every behaviour of an object while it stays live.</summary>
        internal static void SendToAll(GameObject g, string method, params object[] args)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (g.live)
                {
                    Send(b, method, args);
                }
            }
        }

        internal static List<GameObject> Scene() => objects.Where(g => g.live).ToList();

        internal static List<T> Live<T>() => Scene().SelectMany(g => g.components.OfType<T>()).ToList();

        /// <summary>Calls a message by name, private ones included, when the behaviour has it.</summary>
        internal static void Send(Component c, string method, params object[] args)
        {
            var key = (c.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                methods[key] = m = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken && b.gameObject.activeInHierarchy && !b.gameObject.isPrefab)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
            }
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList())
                {
                    Kill(child.gameObject);
                }
                g.components.ForEach(c => c.destroyed = true);
                g.transform.SetParent(null);
                objects.Remove(g);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Application
    {
        /// <summary>The last URL opened: the stand-in for the phone's browser.</summary>
        public static string openedURL;

        /// <summary>Loads at the end of the frame: every object not kept by DontDestroyOnLoad goes.</summary>
        public static void LoadLevel(string name) => Engine.sceneToLoad = name;

        public static void OpenURL(string url)
        {
            // Only records and prints the address; no browser opens, unlike Unity.
            openedURL = url;
            Console.WriteLine("Browser opens " + url);
        }
    }

    /// <summary>Kept in memory for the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }
}
