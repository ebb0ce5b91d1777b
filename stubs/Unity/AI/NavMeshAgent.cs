// Stand-in for UnityEngine.AI.NavMeshAgent: walks straight toward its destination at its speed each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.AI
{
    /// <summary>
    /// An agent is "active and on the NavMesh" while it is enabled and its object active in the scene (the stand-in
    /// has no mesh shape). Each frame, after the Update messages and with the frame's scaled seconds, an active agent
    /// with a path that is not stopped moves in a straight line toward its destination at its height (it keeps its own
    /// y: agents walk the floor), by at most speed × seconds, never past the destination, and stops once within
    /// stoppingDistance. It turns toward its movement.
    /// As in Unity, SetDestination, isStopped, ResetPath and Move on an inactive agent log an error
    /// and do nothing; disabling the agent loses its path; ResetPath also ends isStopped.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        private static readonly List<NavMeshAgent> s_agents = new List<NavMeshAgent>();

        private float m_Speed = 3.5f;
        private float m_AngularSpeed = 120f;
        private float m_StoppingDistance;
        private bool m_UpdateRotation = true;
        private bool m_IsStopped;
        private bool m_HasPath;
        private Vector3 m_Destination;

        static NavMeshAgent()
        {
            Engine.Updated += Tick;
            Engine.Resetting += s_agents.Clear;
        }

        public NavMeshAgent() { s_agents.Add(this); }

        public float speed { get => m_Speed; set => m_Speed = value; }
        public float stoppingDistance { get => m_StoppingDistance; set => m_StoppingDistance = value; }

        public bool isStopped
        {
            get => Check("isStopped") && m_IsStopped;
            set { if (Check("isStopped")) m_IsStopped = value; }
        }

        /// <summary>Sets the destination and starts the path (an isStopped agent keeps standing, as in Unity).</summary>
        public bool SetDestination(Vector3 target)
        {
            if (!Check("SetDestination")) return false;
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        /// <summary>Clears the path and, as in Unity, lets a stopped agent move again on its next destination.</summary>
        public void ResetPath()
        {
            if (!Check("ResetPath")) return;
            m_HasPath = false;
            m_IsStopped = false;
        }

        /// <summary>Puts the agent at the position at once, without walking, and drops its path.</summary>
        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            m_HasPath = false;
            return Active;
        }

        /// <summary>Moves the agent by the offset at once (its path, if any, goes on from there).</summary>
        public void Move(Vector3 offset)
        {
            if (!Check("Move")) return;
            transform.position += offset;
        }

        private bool Active => !destroyed && enabled && gameObject.Live;

        private bool Check(string member)
        {
            if (Active) return true;
            Debug.LogError($"\"{member}\" can only be called on an active agent that has been placed on a NavMesh.");
            return false;
        }

        private static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0f, v.z);

        private static void Tick(float dt)
        {
            s_agents.RemoveAll(a => a.destroyed || a.gameObject == null || a.gameObject.destroyed);
            foreach (NavMeshAgent agent in s_agents.ToList()) agent.Walk(dt);
        }

        private void Walk(float dt)
        {
            if (!Active)
            {
                m_HasPath = false;
                return;
            }
            if (!m_HasPath || m_IsStopped || dt <= 0f) return;
            Vector3 to = Flat(m_Destination - transform.position);
            float distance = to.magnitude;
            if (distance <= m_StoppingDistance || distance == 0f) return;
            Vector3 direction = to / distance;
            float travel = Math.Max(0f, m_Speed) * dt;
            Vector3 from = transform.position;
            transform.position = travel >= distance - 1e-4f
                ? new Vector3(m_Destination.x, from.y, m_Destination.z)
                : from + direction * travel;
            if (m_UpdateRotation)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(direction), m_AngularSpeed * dt);
        }
    }
}
