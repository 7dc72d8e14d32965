/*
 * Stands in for Unity's built-in components and assets: renderers, Sprite, Texture, audio, the
 * orthographic Camera, Animator, Rigidbody2D, the joints, BoxCollider2D and the Physics2D queries.
 * Nothing is drawn and no physics is simulated: the host delivers contacts and joint breaks, and the
 * queries answer from the colliders' boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count) => Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, isPlaying;

        public void Play()
        {
            isPlaying = true;
            Engine.Print("sound " + clip?.name);
        }

        public void Stop()
        {
            isPlaying = false;
            Engine.Print("sound stopped " + clip?.name);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.Scene().SelectMany(g => g.components.OfType<Camera>())
            .FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera");

        float halfWidth => orthographicSize * Screen.width / Screen.height;

        /// <summary>
        /// Camera rotation is ignored in these conversions, unlike Unity, which applies it; the
        /// results agree only for an unrotated camera.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2 * halfWidth) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (s.x / Screen.width - 0.5f) * 2 * halfWidth, c.y + (s.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + s.z);
        }
    }

    /// <summary>
    /// Plays no clip. A trigger is remembered, and where the scene gave it a clip with an animation
    /// event (SetEvent, the host's side), that method is sent to this object after the clip's length
    /// of scaled time.
    /// </summary>
    public class Animator : Behaviour
    {
        public string lastTrigger;
        readonly Dictionary<string, (float seconds, string method)> events = new Dictionary<string, (float, string)>();

        public void SetEvent(string trigger, float seconds, string method) => events[trigger] = (seconds, method);

        public void SetTrigger(string name)
        {
            lastTrigger = name;
            if (events.TryGetValue(name, out var e))
            {
                Engine.Invoke(this, e.method, e.seconds);
            }
        }
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyConstraints2D constraints;
        public float drag;
        public Vector2 velocity;

        public bool freezeRotation
        {
            get => (constraints & RigidbodyConstraints2D.FreezeRotation) != 0;
            set => constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation : constraints & ~RigidbodyConstraints2D.FreezeRotation;
        }

        // A force acts for one physics step on a body of mass 1.
        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
    }

    public class Joint2D : Behaviour
    {
        public float breakForce = float.PositiveInfinity;
        public bool enableCollision;
    }

    public class SpringJoint2D : Joint2D
    {
        public bool autoConfigureDistance = true;
        public Vector2 connectedAnchor;
        public float distance = 1;
    }

    public class HingeJoint2D : Joint2D
    {
    }

    public class Collider2D : Behaviour
    {
        /// <summary>
        /// Only BoxCollider2D answers OverlapPoint and Raycast in this stub, while Unity finds
        /// every collider shape.
        /// </summary>
        internal virtual bool Contains(Vector2 p) => false;
        internal virtual float? Hit(Vector2 origin, Vector2 direction, float distance) => null;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        (Vector2 min, Vector2 max) Box()
        {
            // The box stays axis-aligned here, ignoring the object's rotation, unlike Unity, whose
            // box collider turns with its transform.
            Vector3 s = transform.lossyScale;
            Vector2 c = transform.position + new Vector3(offset.x * s.x, offset.y * s.y);
            Vector2 half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            return (c - half, c + half);
        }

        internal override bool Contains(Vector2 p)
        {
            var (min, max) = Box();
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }

        // Slab test of the segment against the box; the entry distance, 0 when it starts inside.
        internal override float? Hit(Vector2 origin, Vector2 direction, float distance)
        {
            var (min, max) = Box();
            float near = 0, far = distance;
            float[] o = { origin.x, origin.y }, d = { direction.x, direction.y }, lo = { min.x, min.y }, hi = { max.x, max.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        return null;
                    }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : null;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Collider2D collider { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
    }

    public static class Physics2D
    {
        static IEnumerable<Collider2D> Colliders() => Engine.Scene().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled);

        /// <summary>
        /// Every active, enabled collider counts here whatever its layer, while Unity's overload
        /// without a mask leaves out the Ignore Raycast layer.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point) => Colliders().FirstOrDefault(c => c.Contains(point));

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float length = ((Vector3)direction).magnitude;
            Vector2 dir = length > 0 ? direction * (1 / length) : direction;
            RaycastHit2D best = new RaycastHit2D { distance = float.MaxValue };
            foreach (Collider2D c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float? t = c.Hit(origin, dir, distance);
                if (t.HasValue && t.Value < best.distance)
                {
                    best = new RaycastHit2D { collider = c, distance = t.Value, point = origin + dir * t.Value };
                }
            }
            // Only collider, point and distance are filled in; Unity's hit also gives normal and
            // fraction.
            return best.collider == null ? new RaycastHit2D() : best;
        }
    }
}
