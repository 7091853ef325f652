// Stand-in for the Unity engine's physics: bodies that move by their velocity (no gravity, no
// collision response) and 2D trigger colliders, boxes around their transform, with layers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public enum ForceMode { VelocityChange = 2 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        // A disabled collider forgets the colliders it touched, so enabling it over them enters again.
        public override bool enabled
        {
            get => base.enabled;
            set
            {
                base.enabled = value;
                if (!value) Physics2D.touching.RemoveWhere(p => ReferenceEquals(p.Item1, this) || ReferenceEquals(p.Item2, this));
            }
        }

        /// <summary>
        /// Boxes stay aligned to the world axes here, while in Unity a BoxCollider2D turns with its
        /// transform.
        /// </summary>
        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position + transform.rotation * offset, b = other.transform.position + other.transform.rotation * other.offset;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public class BoxCollider2D : Collider2D { }

    /// <summary>
    /// Uses the same size box as any Collider2D here. Unity's polygon collider takes its shape from
    /// its points.
    /// </summary>
    public class PolygonCollider2D : Collider2D { }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignored.Add(pair);
            else ignored.Remove(pair);
        }

        internal static void Reset()
        {
            touching.Clear();
            ignored.Clear();
        }

        /// <summary>OnTriggerEnter2D on both sides for each pair that overlaps now and did not at the last step.</summary>
        internal static void Step()
        {
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    int l1 = a.gameObject.layer, l2 = b.gameObject.layer;
                    if (ignored.Contains((Math.Min(l1, l2), Math.Max(l1, l2))) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                Send(a, b);
                Send(b, a);
            }
        }

        /// <summary>
        /// Sent for any overlapping pair here, though Unity fires OnTriggerEnter2D only when a
        /// collider is a trigger and a Rigidbody2D is involved.
        /// </summary>
        static void Send(Collider2D self, Collider2D other)
        {
            if (!self.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(m, "OnTriggerEnter2D", other);
        }
    }

    public struct LayerMask
    {
        // Unity's built-in layers and the game's own.
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "Enemy", "EnemyCollider" };

        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layers, layerName);
    }
}
