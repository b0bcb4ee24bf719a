// A plain stand-in for the Unity engine, not the engine: bodies that move by their velocity and colliders as boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 HalfSize => Vector3.zero;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 HalfSize => size / 2f;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 HalfSize => Vector3.one * radius;
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        public Collision(GameObject other) { gameObject = other; }
    }

    internal static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // Moves the bodies and agents, then sends OnCollisionEnter to pairs that begin to overlap and
        // OnTriggerStay to trigger pairs that overlap; a pair needs a Rigidbody on one of its objects.
        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody body in Engine.components.OfType<Rigidbody>().Where(b => b.gameObject.activeInHierarchy).ToList())
                body.transform.position += body.velocity * dt;
            foreach (AI.NavMeshAgent agent in Engine.components.OfType<AI.NavMeshAgent>().Where(a => a.enabled && a.gameObject.activeInHierarchy).ToList())
                agent.Move(dt);
            var colliders = Engine.components.OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (OneBody(a.transform, b.transform) || a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null || !Overlap(a, b))
                        continue;
                    now.Add((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.Send("OnTriggerStay", b);
                        b.gameObject.Send("OnTriggerStay", a);
                    }
                    else if (!touching.Contains((a, b)))
                    {
                        a.gameObject.Send("OnCollisionEnter", new Collision(b.gameObject));
                        b.gameObject.Send("OnCollisionEnter", new Collision(a.gameObject));
                    }
                }
            touching = now;
        }

        // Colliders on one object, or on an object and one above it in its hierarchy, are one body and
        // never touch.
        static bool OneBody(Transform a, Transform b) => Above(a, b) || Above(b, a);

        static bool Above(Transform top, Transform t)
        {
            while (t != null && t != top)
                t = t.parent;
            return t != null;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position, s = a.HalfSize + b.HalfSize;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }
    }
}
