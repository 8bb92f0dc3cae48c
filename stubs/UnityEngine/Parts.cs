// Stand-in for the engine's parts, not the engine itself: 2D physics, input, camera, animator,
// sound and renderers, with only the members that src/ and the host call. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component { }

    /// <summary>A box of the given size centred on its object.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    /// <summary>Mass 1, no gravity: the frame loop moves it by its velocity.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>The nearest box that the ray meets within distance whose object's layer is in the mask.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            float length = ((Vector3)direction).magnitude, nearest = float.MaxValue;
            if (length == 0)
            {
                return hit;
            }
            foreach (BoxCollider2D box in Engine.Live<BoxCollider2D>().Where(b => (layerMask & 1 << b.gameObject.layer) != 0))
            {
                Vector3 centre = box.transform.position;
                float[] from = { origin.x, origin.y }, along = { direction.x / length, direction.y / length };
                float[] mid = { centre.x, centre.y }, half = { box.size.x / 2, box.size.y / 2 };
                float enter = 0, exit = distance;
                for (int i = 0; i < 2; i++)
                {
                    if (along[i] == 0)
                    {
                        exit = Math.Abs(from[i] - mid[i]) > half[i] ? -1 : exit;
                        continue;
                    }
                    float t1 = (mid[i] - half[i] - from[i]) / along[i], t2 = (mid[i] + half[i] - from[i]) / along[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = box;
                }
            }
            return hit;
        }
    }

    /// <summary>The host's finger: it sets where the screen is pressed, in pixels.</summary>
    public static class Input
    {
        public static bool pressed;
        public static Vector3 mousePosition;
        public static bool GetMouseButton(int button) => button == 0 && pressed;
    }

    /// <summary>An orthographic camera over a screen of pixelWidth by pixelHeight.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public int pixelWidth = 800, pixelHeight = 480;

        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / pixelHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * unit, c.y + (p.y - pixelHeight / 2f) * unit, c.z + p.z);
        }
    }

    /// <summary>
    /// No clips: events maps a parameter to the method its clip's event calls (the host binds them);
    /// setting that trigger, or that bool to true, calls it on the object's behaviours.
    /// </summary>
    public class Animator : Component
    {
        public Dictionary<string, string> events = new Dictionary<string, string>();
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            bools[name] = value;
            if (value && !was)
            {
                SetTrigger(name);
            }
        }

        public void SetTrigger(string name)
        {
            if (events.TryGetValue(name, out string method))
            {
                Engine.SendToAll(gameObject, method);
            }
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    /// <summary>The speaker: it keeps the names of the clips played, in order.</summary>
    public class AudioSource : Component
    {
        public readonly List<string> played = new List<string>();
        public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip.name);
    }

    public class Material
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        [NonSerialized] Material own;
        public Material material => own ??= new Material();
    }

    public class SpriteRenderer : Renderer { }

    public class MeshRenderer : Renderer { }

    /// <summary>Editor drawing, which does nothing here.</summary>
    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
