// Stand-in for UnityEngine.Rigidbody and ForceMode: a body that the fixed physics step moves by its velocity (no gravity, no collision response).
namespace UnityEngine
{
    public enum ForceMode
    {
        /// <summary>A continuous force on a body of mass 1: velocity += force × step.</summary>
        Force = 0,
        /// <summary>An instant change: velocity += change.</summary>
        VelocityChange = 2,
    }

    public class Rigidbody : Component
    {
        private Vector3 m_Velocity;
        private bool m_IsKinematic;
        private float m_Drag;

        // What AddForce and MovePosition left for the next physics step.
        private Vector3 m_Acceleration;
        private Vector3 m_VelocityChange;
        private bool m_HasMove;
        private Vector3 m_MoveTarget;

        public Rigidbody() { PhysicsWorld.Register(this); }

        public Vector3 velocity { get => m_Velocity; set => m_Velocity = value; }

        /// <summary>A kinematic body is not moved by velocity or forces, only by MovePosition and its transform.</summary>
        public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }

        /// <summary>Linear damping: each step the velocity is multiplied by max(0, 1 − drag × step).</summary>
        public float drag { get => m_Drag; set => m_Drag = value < 0f ? 0f : value; }

        /// <summary>The force takes effect at the next physics step; a kinematic body, or one whose object is inactive, ignores it.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (m_IsKinematic || !gameObject.activeInHierarchy) return;
            switch (mode)
            {
                case ForceMode.Force: m_Acceleration += force; break;
                case ForceMode.VelocityChange: m_VelocityChange += force; break;
            }
        }

        /// <summary>Moves the body to the position at the next physics step (the last call before the step wins).</summary>
        public void MovePosition(Vector3 position)
        {
            m_HasMove = true;
            m_MoveTarget = position;
        }

        /// <summary>The object went inactive: it leaves the simulation with no force pending.</summary>
        internal void ClearPending() => m_Acceleration = m_VelocityChange = Vector3.zero;

        /// <summary>One fixed step: the pending move, then (if not kinematic) forces, drag and velocity.</summary>
        internal void Step(float dt)
        {
            if (m_HasMove)
            {
                transform.position = m_MoveTarget;
                m_HasMove = false;
            }
            if (m_IsKinematic)
            {
                m_Acceleration = m_VelocityChange = Vector3.zero;
                return;
            }
            m_Velocity += m_Acceleration * dt + m_VelocityChange;
            m_Acceleration = m_VelocityChange = Vector3.zero;
            if (m_Drag > 0f) m_Velocity *= System.Math.Max(0f, 1f - m_Drag * dt);
            if (m_Velocity != Vector3.zero) transform.position += m_Velocity * dt;
        }
    }
}
