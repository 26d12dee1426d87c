// Stand-in for the Unity engine's physics: layers and masks, box and capsule colliders with
// world-aligned bounds, Rigidbody flags, Physics.CheckCapsule and OnCollisionEnter. Nothing moves
// under forces; only overlaps are found.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] builtin = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        static string[] layers;

        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        // Unity's built-in layers, then the user layers (8 and up) of ProjectSettings/TagManager.asset.
        public static int NameToLayer(string layerName)
        {
            layers ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
                .SkipWhile(line => line.Trim() != "layers:").Skip(1).TakeWhile(line => line.TrimStart().StartsWith("-"))
                .Select(line => line.Trim().TrimStart('-').Trim()).ToArray();
            int index = Array.IndexOf(builtin, layerName);
            return index >= 0 ? index : Array.FindIndex(layers, 8, name => name == layerName);
        }
    }

    public class Collider : Component
    {
        public Vector3 center;

        internal virtual Vector3 extents => Vector3.zero;
        internal Vector3 min => transform.position + center - extents;
        internal Vector3 max => transform.position + center + extents;
        internal Vector3 closest(Vector3 p) => new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 extents => size * 0.5f;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2;

        /// <summary>
        /// The capsule counts as a box upright along world Y, with no rotation, direction axis or
        /// rounded ends. Points near its corners therefore overlap here that would miss Unity's
        /// capsule.
        /// </summary>
        internal override Vector3 extents => new Vector3(radius, Math.Max(height / 2, radius), radius);
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true, detectCollisions = true;
    }

    public class Collision
    {
        /// <summary>
        /// Only the other object is filled in, while Unity's Collision also carries contact points,
        /// the colliders and the relative velocity.
        /// </summary>
        public GameObject gameObject;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask)
        {
            foreach (Collider collider in Object.FindObjectsOfType(typeof(Collider))) {
                if ((layerMask & (1 << collider.gameObject.layer)) == 0) {
                    continue;
                }
                // Projecting back and forth between the segment and the box closes in on their nearest points.
                var segment = end - start;
                float length = segment.x * segment.x + segment.y * segment.y + segment.z * segment.z;
                var p = start;
                for (int i = 0; i < 16; i++) {
                    var q = collider.closest(p);
                    float t = length == 0 ? 0 : ((q.x - start.x) * segment.x + (q.y - start.y) * segment.y + (q.z - start.z) * segment.z) / length;
                    p = start + segment * Math.Clamp(t, 0, 1);
                }
                if (Vector3.Distance(p, collider.closest(p)) <= radius) {
                    return true;
                }
            }
            return false;
        }

        // OnCollisionEnter goes to both objects once, when two colliders begin to overlap and one
        // of them has a Rigidbody that detects collisions.
        internal static void step()
        {
            var colliders = (Collider[])Object.FindObjectsOfType(typeof(Collider));
            for (int i = 0; i < colliders.Length; i++) {
                for (int j = i + 1; j < colliders.Length; j++) {
                    Collider a = colliders[i], b = colliders[j];
                    bool overlap = a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
                    // Only OnCollisionEnter is sent. Unity also sends OnCollisionStay and
                    // OnCollisionExit, which never arrive here.
                    if (!overlap || !(body(a) || body(b))) {
                        touching.Remove((a, b));
                    } else if (touching.Add((a, b))) {
                        a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject }, SendMessageOptions.DontRequireReceiver);
                        b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject }, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }

        static bool body(Collider collider) => collider.GetComponent<Rigidbody>() is Rigidbody rigidbody && rigidbody.detectCollisions;
    }
}
