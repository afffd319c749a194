// Stand-in for Unity's physics: bodies fall and fly, land on solid colliders, and report collisions and triggers.
using System.Collections.Generic;

namespace UnityEngine
{
    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        internal HashSet<Collider> contacts = new HashSet<Collider>();
        internal HashSet<Collider> overlaps = new HashSet<Collider>();

        public Vector3 position
        {
            get { return transform.position; }
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        internal virtual Vector3 Center
        {
            get { return Vector3.zero; }
        }

        internal virtual Vector3 Size
        {
            get { return Vector3.zero; }
        }

        // The world-axis box around the collider in its object's world pose.
        internal void Bounds(Vector3 offset, out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = Center + Vector3.Scale(Size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                Vector3 p = transform.TransformPoint(corner) + offset;
                min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), System.Math.Min(min.z, p.z));
                max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), System.Math.Max(max.z, p.z));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Size { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Vector3 Center { get { return center; } }
        /// <summary>
        /// A sphere, and a capsule below, is tested here as its axis-aligned bounding box. It can
        /// touch at the box corners where Unity's exact sphere or capsule shape would not.
        /// </summary>
        internal override Vector3 Size { get { return Vector3.one * radius * 2; } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;
        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Size { get { return new Vector3(radius * 2, System.Math.Max(height, radius * 2), radius * 2); } }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        internal static void Step(float dt)
        {
            List<Collider> colliders = new List<Collider>();
            List<Rigidbody> owners = new List<Rigidbody>();
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (Component c in Engine.components)
            {
                if (c.destroyed || !c.gameObject.activeInHierarchy)
                    continue;
                if (c is Collider col && col.enabled)
                {
                    colliders.Add(col);
                    owners.Add(BodyOf(col.transform));
                }
                if (c is Rigidbody rb)
                    bodies.Add(rb);
            }
            foreach (Rigidbody body in bodies)
                if (!body.destroyed && body.gameObject.activeInHierarchy)
                    Move(body, colliders, owners, dt);
        }

        static Rigidbody BodyOf(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                if (rb != null)
                    return rb;
            }
            return null;
        }

        static void Move(Rigidbody body, List<Collider> colliders, List<Rigidbody> owners, float dt)
        {
            RigidbodyConstraints c = body.constraints;
            if (body.useGravity && (c & RigidbodyConstraints.FreezeAll) != RigidbodyConstraints.FreezeAll)
                body.velocity += gravity * dt;
            Vector3 v = body.velocity;
            if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
            if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
            if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
            body.velocity = v;
            Vector3 move = v * dt;
            HashSet<Collider> contacts = Overlaps(body, colliders, owners, move, true);
            // This stub stops a body only while it moves down into a solid collider. It then
            // zeroes the whole velocity, sideways speed included, and sets the body on the highest
            // top. Moving sideways or up, it passes through solids, where Unity pushes bodies out
            // from any side.
            if (contacts.Count > 0 && body.velocity.y < 0)
            {
                body.velocity = Vector3.zero;
                body.transform.position += Vector3.up * (Top(contacts) - Bottom(body, colliders, owners));
            }
            else
                body.transform.position += move;
            HashSet<Collider> overlaps = Overlaps(body, colliders, owners, Vector3.zero, false);
            List<Collider> began = new List<Collider>();
            foreach (Collider other in colliders)
                if ((contacts.Contains(other) && !body.contacts.Contains(other)) || (overlaps.Contains(other) && !body.overlaps.Contains(other)))
                    began.Add(other);
            HashSet<Collider> solidBefore = body.contacts;
            body.contacts = contacts;
            body.overlaps = overlaps;
            // Only enter messages are sent here. Unity also sends OnCollisionStay,
            // OnCollisionExit, OnTriggerStay and OnTriggerExit.
            foreach (Collider other in began)
            {
                if (body.destroyed || other.destroyed)
                    continue;
                if (contacts.Contains(other) && !solidBefore.Contains(other))
                {
                    Engine.SendToObject(body.gameObject, "OnCollisionEnter", new Collision { gameObject = other.gameObject, transform = other.transform });
                    Engine.SendToObject(other.gameObject, "OnCollisionEnter", new Collision { gameObject = body.gameObject, transform = body.transform });
                }
                else
                {
                    Engine.SendToObject(body.gameObject, "OnTriggerEnter", other);
                    Engine.SendToObject(other.gameObject, "OnTriggerEnter", body.GetComponent<Collider>());
                }
            }
        }

        // It comes to rest on the highest of what it lands on.
        static float Top(HashSet<Collider> contacts)
        {
            float top = float.MinValue;
            foreach (Collider other in contacts)
            {
                other.Bounds(Vector3.zero, out Vector3 min, out Vector3 max);
                top = System.Math.Max(top, max.y);
            }
            return top;
        }

        static float Bottom(Rigidbody body, List<Collider> colliders, List<Rigidbody> owners)
        {
            float bottom = float.MaxValue;
            for (int i = 0; i < colliders.Count; i++)
                if (owners[i] == body && !colliders[i].isTrigger)
                {
                    colliders[i].Bounds(Vector3.zero, out Vector3 min, out Vector3 max);
                    bottom = System.Math.Min(bottom, min.y);
                }
            return bottom;
        }

        // The others' colliders that the body's colliders overlap, moved by offset: solid pairs or pairs with a trigger.
        static HashSet<Collider> Overlaps(Rigidbody body, List<Collider> colliders, List<Rigidbody> owners, Vector3 offset, bool solid)
        {
            HashSet<Collider> found = new HashSet<Collider>();
            for (int i = 0; i < colliders.Count; i++)
            {
                if (owners[i] != body)
                    continue;
                colliders[i].Bounds(offset, out Vector3 min, out Vector3 max);
                for (int j = 0; j < colliders.Count; j++)
                {
                    // Skipping every collider that has an owning Rigidbody means two bodies never
                    // collide or trigger each other in this stub. In Unity, two rigidbodies
                    // collide with each other.
                    if (owners[j] != null || (colliders[i].isTrigger || colliders[j].isTrigger) == solid)
                        continue;
                    colliders[j].Bounds(Vector3.zero, out Vector3 otherMin, out Vector3 otherMax);
                    if (min.x < otherMax.x && max.x > otherMin.x && min.y < otherMax.y && max.y > otherMin.y && min.z < otherMax.z && max.z > otherMin.z)
                        found.Add(colliders[j]);
                }
            }
            return found;
        }
    }
}
