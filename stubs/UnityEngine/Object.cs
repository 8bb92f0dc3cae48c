// Stand-in for the engine's object model, not the engine itself: objects, components, behaviours
// and transforms, with only the members that src/ and the host (example/, tests/) call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // False for null and for a destroyed object, and such objects compare equal to null.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the object with its children and components; a field that points into the copied
        /// hierarchy points to the copy's part.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = GameObject.Copy(original, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Copies every field not marked NonSerialized, private ones included,
                        // while Unity copies only serialized fields and leaves a private field
                        // without SerializeField at its initial value.
                        if (!f.IsDefined(typeof(NonSerializedAttribute), false))
                        {
                            object value = f.GetValue(pair.Key);
                            f.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out Object part) ? part : value);
                        }
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (MonoBehaviour b in copy.GetComponentsInChildren<MonoBehaviour>())
            {
                Engine.Wake(b);
            }
            return copy;
        }

        /// <summary>Gone at the end of the frame, or after the delay in scaled time.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (t <= 0 && obj is GameObject g)
            {
                // The object stops being live at once, so Find and FindObjectOfType skip it for
                // the rest of the frame; Unity still returns it until the frame ends.
                g.dying = true;
            }
            Engine.destroys.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }
        internal bool prefab, kept, dying;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A prefab (the host's) is only copied: the frame loop, Find, physics and scene loads
        /// leave it and its children alone.</summary>
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            this.prefab = prefab;
            AddComponent<Transform>();
            if (!prefab)
            {
                Engine.objects.Add(this);
            }
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool isPrefab => prefab || !(transform.parent is null) && transform.parent.gameObject.isPrefab;
        internal bool live => activeInHierarchy && !isPrefab && !destroyed && !dying;

        /// <summary>Awake runs at once when the object is active; a RectTransform replaces the
        /// Transform, as it does in the engine.</summary>
        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                Engine.Wake(b);
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are included, while Unity's GetComponentsInChildren with no argument
        /// leaves inactive objects out.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Only Awake is sent here; Unity also sends OnEnable and OnDisable.
            foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>())
            {
                Engine.Wake(b);
            }
        }

        public static GameObject Find(string name) => Engine.Scene().FirstOrDefault(g => g.name == name);

        /// <summary>
        /// Any tag gives null when no live object has it; Unity throws for a tag that is not
        /// defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Scene().FirstOrDefault(g => g.tag == tag);

        internal static GameObject Copy(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            var to = new GameObject(from.name) { tag = from.tag, layer = from.layer, activeSelf = from.activeSelf };
            map[from] = to;
            map[from.transform] = to.transform;
            to.transform.SetParent(parent);
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localRotation = from.transform.localRotation;
            foreach (Component c in from.components.Where(c => !(c is Transform)))
            {
                var part = (Component)Activator.CreateInstance(c.GetType(), true);
                part.gameObject = to;
                to.components.Add(part);
                map[c] = part;
            }
            foreach (Transform child in from.transform.children)
            {
                Copy(child.gameObject, to.transform, map);
            }
            return to;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        [NonSerialized] internal bool awoken, started;

        /// <summary>Runs to the first yield at once; yield null resumes next frame,
        /// WaitForSeconds after that much scaled time.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invoke { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>Keeps the local position and rotation.</summary>
        public void SetParent(Transform p)
        {
            // Unity's SetParent(p) keeps the world position instead, unless told otherwise.
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public void Rotate(Vector3 eulers, Space relativeTo) =>
            rotation = relativeTo == Space.Self ? rotation * Quaternion.Euler(eulers) : Quaternion.Euler(eulers) * rotation;

        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    /// <summary>A Transform for UI: its position and size are in screen pixels.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
