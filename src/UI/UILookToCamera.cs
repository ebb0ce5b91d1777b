/*
 * Each frame aligns this object's forward and up directions with the main camera's,
 * billboard-style. The camera is cached once at Start, and if there is none the object never
 * turns.
 */
using UnityEngine;

namespace VALLATRO.UI
{
    public class UILookToCamera : MonoBehaviour
    {
        private Camera _mainCamera;

        private void Start()
        {
            _mainCamera = Camera.main;
        }

        private void Update()
        {
            if (_mainCamera != null)
            {
                Vector3 lookTarget = transform.position + _mainCamera.transform.rotation * Vector3.forward;
                Vector3 upDirection = _mainCamera.transform.rotation * Vector3.up;
                transform.LookAt(lookTarget, upDirection);
            }
        }
    }
}
