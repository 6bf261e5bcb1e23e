// Stand-in for UnityEngine (Unity engine): Collider2D and the box, circle and polygon colliders. World bounds are axis-aligned.
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        [SerializeField] private bool m_IsTrigger;
        [SerializeField] private Vector2 m_Offset;

        protected Collider2D() { Physics2D.Register(this); }

        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        public Vector2 offset { get { return m_Offset; } set { m_Offset = value; } }

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        /// <summary>The corner or outline points of the shape in local space (offset applied).</summary>
        internal abstract List<Vector2> LocalOutline();

        /// <summary>World-space axis-aligned bounds: the outline through the transform.</summary>
        public virtual Bounds bounds
        {
            get
            {
                var pts = LocalOutline();
                if (pts.Count == 0) return new Bounds(transform.position, Vector3.zero);
                float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
                for (int i = 0; i < pts.Count; i++)
                {
                    Vector3 w = transform.TransformPoint(pts[i]);
                    minX = Mathf.Min(minX, w.x); minY = Mathf.Min(minY, w.y);
                    maxX = Mathf.Max(maxX, w.x); maxY = Mathf.Max(maxY, w.y);
                }
                return new Bounds(new Vector3((minX + maxX) * 0.5f, (minY + maxY) * 0.5f, transform.position.z),
                                  new Vector3(maxX - minX, maxY - minY, 0f));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Size = new Vector2(1f, 1f);
        public Vector2 size { get { return m_Size; } set { m_Size = value; } }

        internal override List<Vector2> LocalOutline()
        {
            Vector2 h = m_Size * 0.5f, o = offset;
            return new List<Vector2> { o + new Vector2(-h.x, -h.y), o + new Vector2(h.x, -h.y), o + new Vector2(h.x, h.y), o + new Vector2(-h.x, h.y) };
        }
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField] private float m_Radius = 0.5f;
        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        internal override List<Vector2> LocalOutline()
        {
            return new List<Vector2> { offset };
        }

        public override Bounds bounds
        {
            get
            {
                Vector3 c = transform.TransformPoint(offset);
                float rx = (transform.TransformPoint(offset + new Vector2(m_Radius, 0f)) - c).magnitude;
                float ry = (transform.TransformPoint(offset + new Vector2(0f, m_Radius)) - c).magnitude;
                float r = Mathf.Max(rx, ry);
                return new Bounds(c, new Vector3(r * 2f, r * 2f, 0f));
            }
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        /// <summary>
        /// The points property hands out this array itself, so writing into the returned array
        /// changes the collider; Unity's getter returns a copy.
        /// </summary>
        [SerializeField] private Vector2[] m_Points = new Vector2[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        /// <summary>The points of the first path, in local space.</summary>
        public Vector2[] points { get { return m_Points; } set { m_Points = value ?? new Vector2[0]; } }

        internal override List<Vector2> LocalOutline()
        {
            var list = new List<Vector2>();
            for (int i = 0; i < m_Points.Length; i++) list.Add(m_Points[i] + offset);
            return list;
        }
    }
}
