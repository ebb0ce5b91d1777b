// Stand-in for UnityEngine.Collider2D and BoxCollider2D: a rectangle that OverlapPoint tests (the game's 2D colliders sit on UI objects placed in screen pixels).
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        private Vector2 m_Offset = Vector2.zero;

        /// <summary>True when the point lies in the collider; false while it is disabled or its object inactive.</summary>
        public bool OverlapPoint(Vector2 point) => enabled && !destroyed && go.Live && Contains(point);

        internal virtual bool Contains(Vector2 point) => false;

        /// <summary>The shape's centre: the object's position plus the offset scaled by the object's scale.</summary>
        internal Vector2 WorldCenter()
        {
            Vector3 s = transform.lossyScale;
            Vector3 p = transform.position;
            return new Vector2(p.x + m_Offset.x * s.x, p.y + m_Offset.y * s.y);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        private Vector2 m_Size = Vector2.one;

        public Vector2 size { get => m_Size; set => m_Size = value; }

        /// <summary>The rectangle of size × scale centred on WorldCenter, edges included.</summary>
        internal override bool Contains(Vector2 point)
        {
            Vector3 s = transform.lossyScale;
            Vector2 c = WorldCenter();
            float hx = Math.Abs(m_Size.x * s.x) * 0.5f;
            float hy = Math.Abs(m_Size.y * s.y) * 0.5f;
            return point.x >= c.x - hx && point.x <= c.x + hx && point.y >= c.y - hy && point.y <= c.y + hy;
        }
    }
}
