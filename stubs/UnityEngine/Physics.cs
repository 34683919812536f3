// Stand-in for the Unity engine: trigger colliders. Each physics step, pairs of enabled colliders
// on active objects, one of them a trigger, whose world bounds start to overlap get OnTriggerEnter.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        /// World-space axis-aligned bounds.
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public sealed class SphereCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] float m_Radius = 0.5f;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = m_Radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                return new Bounds(transform.TransformPoint(m_Center), Vector3.one * (2 * r));
            }
        }
    }

    public sealed class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] Vector3 m_Size = Vector3.one;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        public override Bounds bounds
        {
            get
            {
                Vector3 half = Vector3.Scale(m_Size, transform.lossyScale) * 0.5f;
                Quaternion q = transform.rotation;
                Vector3 ax = Abs(q * new Vector3(half.x, 0, 0)), ay = Abs(q * new Vector3(0, half.y, 0)), az = Abs(q * new Vector3(0, 0, half.z));
                return new Bounds(transform.TransformPoint(m_Center), (ax + ay + az) * 2f);
            }
        }

        static Vector3 Abs(Vector3 v)
        {
            return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        }
    }

    internal static class Physics
    {
        /// Finds the overlapping pairs (sweep along x) and sends OnTriggerEnter for the new ones.
        internal static void Step(List<Collider> colliders, ref HashSet<long> contacts)
        {
            // Only enter events are raised, with no OnTriggerStay or OnTriggerExit, and neither
            // side needs a Rigidbody, unlike Unity.
            var items = colliders.Where(c => c.enabled).Select(c => new { c, b = c.bounds }).OrderBy(i => i.b.min.x).ToList();
            HashSet<long> now = new HashSet<long>();
            List<Collider[]> enters = new List<Collider[]>();
            for (int i = 0; i < items.Count; i++)
            {
                float maxX = items[i].b.max.x;
                for (int j = i + 1; j < items.Count && items[j].b.min.x <= maxX; j++)
                {
                    Collider a = items[i].c, b = items[j].c;
                    // Overlap is judged by axis-aligned bounds alone, so a rotated box or a sphere
                    // can count as touching here where Unity, which tests the real shapes, reports
                    // no contact.
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !items[i].b.Intersects(items[j].b))
                    {
                        continue;
                    }
                    long key = Math.Min(a.instanceId, b.instanceId) * (1L << 32) + Math.Max(a.instanceId, b.instanceId);
                    now.Add(key);
                    if (!contacts.Contains(key))
                    {
                        enters.Add(new[] { a, b });
                    }
                }
            }
            contacts = now;
            foreach (Collider[] pair in enters)
            {
                for (int k = 0; k < 2; k++)
                {
                    Collider self = pair[k], other = pair[1 - k];
                    if (self && other && self.gameObject.activeInHierarchy)
                    {
                        Engine.TriggerEnter(self.gameObject, other);
                    }
                }
            }
        }
    }
}
