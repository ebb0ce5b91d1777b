/*
 * Keeps the camera at the offset from the target that it had at Awake, easing toward that point
 * every frame with SmoothDamp.
 */
using UnityEngine;

namespace VALLATRO
{
    public class CameraFollow : MonoBehaviour
    {
        private Vector3 _currentVelocity = Vector3.zero;
        private Vector3 _offset;
        [SerializeField] private Transform target;
        [SerializeField] private float smoothTime;

        private void Awake()
        {
            // The offset comes from the scene layout, so the target must be assigned before Awake
            // runs.
            _offset = transform.position - target.position;
        }

        private void LateUpdate()
        {
            Vector3 pos = target.position + _offset;
            // LateUpdate runs after the target has moved this frame, and _currentVelocity carries
            // SmoothDamp's state from one call to the next.
            transform.position = Vector3.SmoothDamp(transform.position, pos, ref _currentVelocity, smoothTime);
        }
    }
}
