// A plain stand-in for the Unity engine, not Unity itself: box colliders, rigid bodies and ray casts,
// enough for the game's scripts. Colliders are boxes about their transform's position; rotation is left out.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration }

    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal Vector3 min => transform.position - size * 0.5f;
        internal Vector3 max => transform.position + size * 0.5f;

        internal bool Overlaps(Collider other)
        {
            for (int i = 0; i < 3; i++)
                if (min[i] >= other.max[i] || other.min[i] >= max[i]) return false;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        internal List<Collider> touching = new List<Collider>(), inside = new List<Collider>();

        /// <summary>
        /// The mode is ignored and there is no mass, so this acts like Unity's Force or
        /// Acceleration on a body of mass 1. The difference is that velocity changes at once rather
        /// than in the next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += force * Time.deltaTime;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        static List<Collider> Colliders() => Host.Live().Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            // Distances are measured in multiples of direction, which is not normalized here as
            // Unity's is. maxDistance therefore matches world units only for a unit direction.
            float nearest = maxDistance;
            foreach (var c in Colliders())
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
                Vector3 min = c.min, max = c.max;
                float near = 0, far = float.MaxValue;
                bool holdsOrigin = true;
                for (int i = 0; i < 3; i++)
                {
                    holdsOrigin &= origin[i] > min[i] && origin[i] < max[i];
                    if (direction[i] == 0)
                    {
                        if (origin[i] < min[i] || origin[i] > max[i]) far = -1;
                        continue;
                    }
                    float a = (min[i] - origin[i]) / direction[i], b = (max[i] - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (holdsOrigin || near > far || near > nearest) continue;
                nearest = near;
                hitInfo.transform = c.transform;
            }
            return hitInfo.transform != null;
        }

        // Moves each body one axis at a time, back to the face of a solid that it runs into.
        internal static void Step(float dt)
        {
            var colliders = Colliders();
            foreach (var me in colliders)
            {
                var body = me.GetComponent<Rigidbody>();
                if (body == null) continue;
                if (body.useGravity) body.velocity.y -= 9.81f * dt;
                var blocked = new List<Collider>();
                for (int i = 0; i < 3; i++)
                {
                    var p = me.transform.localPosition;
                    p[i] += body.velocity[i] * dt;
                    me.transform.localPosition = p;
                    var hits = Overlapping(colliders, me, false);
                    if (hits.Count == 0) continue;
                    foreach (var c in hits)
                        p[i] = body.velocity[i] > 0 ? Math.Min(p[i], c.min[i] - me.size[i] / 2) : Math.Max(p[i], c.max[i] + me.size[i] / 2);
                    me.transform.localPosition = p;
                    body.velocity[i] = 0;
                    blocked.AddRange(hits.Except(blocked));
                }
                // No OnCollisionStay or OnTriggerStay is ever sent, unlike Unity.
                foreach (var c in blocked.Except(body.touching)) Touch("OnCollisionEnter", me, c);
                foreach (var c in body.touching.Except(blocked)) Touch("OnCollisionExit", me, c);
                body.touching = blocked;
                var inside = Overlapping(colliders, me, true);
                foreach (var c in inside.Except(body.inside)) Meet("OnTriggerEnter", me, c);
                foreach (var c in body.inside.Except(inside)) Meet("OnTriggerExit", me, c);
                body.inside = inside;
            }
        }

        static List<Collider> Overlapping(List<Collider> colliders, Collider me, bool trigger) =>
            colliders.FindAll(c => c != me && c.isTrigger == trigger && c.gameObject.live && c.Overlaps(me));

        static void Meet(string message, Collider me, Collider other)
        {
            Host.Send(other.gameObject, message, me);
            Host.Send(me.gameObject, message, other);
        }

        static void Touch(string message, Collider me, Collider other)
        {
            Host.Send(me.gameObject, message, new Collision { gameObject = other.gameObject });
            Host.Send(other.gameObject, message, new Collision { gameObject = me.gameObject });
        }
    }
}
