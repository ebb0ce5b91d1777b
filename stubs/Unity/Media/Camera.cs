// Stand-in for UnityEngine.Camera and the Cinemachine package's CinemachineVirtualCamera: they keep what is set and render nothing.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera in an active object tagged "MainCamera"; null if none.</summary>
        public static Camera main
            => Engine.SceneObjects().Where(g => g.Live && g.tag == "MainCamera")
                   .SelectMany(g => g.components).OfType<Camera>()
                   .FirstOrDefault(c => !c.destroyed && c.enabled);
    }
}

namespace Cinemachine
{
    using UnityEngine;

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow { get => m_Follow; set => m_Follow = value; }

        [SerializeField] private Transform m_Follow;
    }
}
