// Stand-in for UnityEngine.Collision and RaycastHit: what a contact or a query reports about the collider it met.
namespace UnityEngine
{
    /// <summary>Passed to OnCollisionEnter: the other collider of the contact.</summary>
    public class Collision
    {
        internal Collision(Collider other) { collider = other; }

        /// <summary>The other collider.</summary>
        public Collider collider { get; }

        /// <summary>The other's Rigidbody, null when it has none.</summary>
        public Rigidbody rigidbody => collider.attachedRigidbody;

        /// <summary>The other's Rigidbody object, else its collider's object (as Unity reports it).</summary>
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;

        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;

        /// <summary>The world point where the ray (or swept sphere) met the collider.</summary>
        public Vector3 point { get; set; }

        /// <summary>How far along the ray from its origin the hit lies.</summary>
        public float distance { get; set; }

        public Collider collider => m_Collider;

        /// <summary>The transform of the hit Rigidbody, else of the hit collider (as Unity reports it).</summary>
        public Transform transform
        {
            get
            {
                if (m_Collider == null) return null;
                Rigidbody body = m_Collider.attachedRigidbody;
                return body != null ? body.transform : m_Collider.transform;
            }
        }
    }
}
