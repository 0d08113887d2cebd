// Stand-in for the Unity engine (not Unity's code): plain physics. Colliders are spheres around their
// transform; rigidbodies move by their velocity (no gravity); contacts raise trigger and collision
// messages; rays skip triggers and any collider that holds their start.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        static int lastId;
        [NonSerialized] internal readonly int id = ++lastId;
        public bool enabled = true;
        public bool isTrigger;

        internal virtual float Radius { get { return 0.5f; } }

        internal float WorldRadius
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return Radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
            }
        }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform part = transform; part != null; part = part.parent)
                {
                    Rigidbody body = part.GetComponent<Rigidbody>();
                    if (body)
                        return body;
                }
                return null;
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Radius { get { return radius; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override float Radius { get { return Math.Max(size.x, Math.Max(size.y, size.z)) / 2f; } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Radius { get { return radius; } }
    }

    public class MeshCollider : Collider
    {
        public bool convex;
    }

    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Mass and mode are ignored: force is added straight to velocity, where Unity's
            // Impulse divides by the body's mass, so the two agree only for a mass of 1.
            velocity += force;
        }
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
    }

    public static class Physics
    {
        static Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            // Passes -1, so every layer is tested, while Unity's default mask leaves out the
            // Ignore Raycast layer.
            return SphereCast(origin, 0f, direction, out hitInfo, maxDistance, -1);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            foreach (Collider collider in Engine.FindAll<Collider>())
            {
                if (!collider.enabled || collider.isTrigger || (layerMask & 1 << collider.gameObject.layer) == 0)
                    continue;
                float reach = collider.WorldRadius + radius;
                Vector3 offset = origin - collider.transform.position;
                float along = Vector3.Dot(offset, dir);
                float disc = along * along - (Vector3.Dot(offset, offset) - reach * reach);
                if (offset.magnitude <= reach || disc < 0f)
                    continue;
                float distance = -along - (float)Math.Sqrt(disc);
                if (distance >= 0f && distance <= best)
                {
                    best = distance;
                    hitInfo = new RaycastHit { collider = collider };
                }
            }
            return hitInfo.collider != null;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Engine.FindAll<Rigidbody>())
            {
                if (body.isKinematic)
                    continue;
                ConstantForce constant = body.GetComponent<ConstantForce>();
                if (constant && constant.enabled)
                    body.velocity += constant.force * dt;
                body.transform.position += body.velocity * dt;
            }

            List<Collider> colliders = new List<Collider>();
            foreach (Collider collider in Engine.FindAll<Collider>())
            {
                if (collider.enabled)
                    colliders.Add(collider);
            }
            Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.transform.root == b.transform.root)
                        continue;
                    // Any two overlapping colliders count, with or without a Rigidbody; Unity
                    // sends contact messages only when at least one of the pair has a Rigidbody.
                    if (Vector3.Distance(a.transform.position, b.transform.position) < a.WorldRadius + b.WorldRadius)
                        now[Key(a, b)] = new[] { a, b };
                }
            }
            foreach (KeyValuePair<long, Collider[]> pair in now)
            {
                if (!touching.ContainsKey(pair.Key))
                    Contact(pair.Value[0], pair.Value[1], "Enter");
            }
            foreach (KeyValuePair<long, Collider[]> pair in touching)
            {
                Collider a = pair.Value[0], b = pair.Value[1];
                if (!now.ContainsKey(pair.Key) && colliders.Contains(a) && colliders.Contains(b) && (a.isTrigger || b.isTrigger))
                    Contact(a, b, "Exit");
            }
            touching = now;
        }

        static long Key(Collider a, Collider b)
        {
            return Math.Min(a.id, b.id) * (long)int.MaxValue + Math.Max(a.id, b.id);
        }

        static void Contact(Collider a, Collider b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            // OnCollisionExit is never sent, unlike Unity, which sends it when two touching
            // colliders part.
            if (!trigger && phase == "Exit")
                return;
            Send(a.gameObject, trigger ? "OnTrigger" + phase : "OnCollision" + phase, trigger ? (object)b : new Collision { collider = b });
            Send(b.gameObject, trigger ? "OnTrigger" + phase : "OnCollision" + phase, trigger ? (object)a : new Collision { collider = a });
        }

        static void Send(GameObject target, string message, object argument)
        {
            foreach (Component component in target.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.awoken && !behaviour.IsGone)
                    Engine.Call(behaviour, message, argument);
            }
        }

        internal static void Clear()
        {
            touching.Clear();
        }
    }
}
