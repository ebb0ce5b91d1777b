// Stand-in for Unity.AI.Navigation.NavMeshSurface (AI Navigation package): BuildNavMesh marks the surface as carrying a NavMesh.
using System.Collections.Generic;
using UnityEngine;

namespace Unity.AI.Navigation
{
    /// <summary>
    /// A surface counts as NavMesh while it is built, not destroyed, enabled and on an object active in the scene
    /// (as Unity adds a surface's data on enable and removes it on disable). The NavMesh queries read that.
    /// A scene whose surface was baked in the editor is a surface on which the host calls BuildNavMesh.
    /// </summary>
    public class NavMeshSurface : Behaviour
    {
        private static readonly List<NavMeshSurface> s_surfaces = new List<NavMeshSurface>();
        private int m_AgentTypeID;
        private bool m_Built;

        static NavMeshSurface()
        {
            Engine.Resetting += s_surfaces.Clear;
        }

        public NavMeshSurface() { s_surfaces.Add(this); }

        /// <summary>The agent type the surface is built for (0 is Unity's default Humanoid).</summary>
        public int agentTypeID { get => m_AgentTypeID; set => m_AgentTypeID = value; }

        public void BuildNavMesh() => m_Built = true;

        /// <summary>True when a built surface is in the world; with a filter, one built for that agent type.</summary>
        internal static bool AnyBuilt(int? agentTypeID)
        {
            s_surfaces.RemoveAll(s => Object.IsNull(s) || Object.IsNull(s.gameObject));
            foreach (NavMeshSurface s in s_surfaces)
                if (s.m_Built && s.isActiveAndEnabled && s.gameObject.Live && (agentTypeID == null || s.m_AgentTypeID == agentTypeID.Value)) return true;
            return false;
        }
    }
}
