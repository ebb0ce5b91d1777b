/*
 * Moves the player on the NavMesh from stick input turned 45 degrees about the vertical axis, and
 * plans and performs dashes. OnMove and OnDash only record input and buffer Walk or Dash, while
 * Move steps the NavMeshAgent each time it is called. A dash is StartDash followed by repeated
 * Dash calls. StartDash picks a landing point by raycasting ahead, passing through objects tagged
 * Dashable and stopping at anything else, then looks for a free spot on the NavMesh with box
 * checks. Dash moves the rigidbody there over time and sets the cooldown when it finishes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.InputSystem;

namespace VALLATRO.Player
{
    public class PlayerMovement : MonoBehaviour
    {
        [Header("Components")]
        [SerializeField]
        private CapsuleCollider _collider;
        [SerializeField]
        private Rigidbody _rigidBody;
        [SerializeField]
        private Transform _transform;
        [SerializeField]
        private PlayerStatsManager _playerStatsManager;
        [SerializeField]
        private NavMeshAgent _navMeshAgent;

        private Vector3 _inputVector;
        /// <summary>
        /// Used as a world point for LookAt, not as a direction; OnMove and Move place it one
        /// rotated input step from the player, at the player's height.
        /// </summary>
        private Vector3 _lookVector = new Vector3(0, 0, 0);
        private Vector3 _isoVector;
        private float _maxDistance;
        private Vector3 _pointToDashTo;
        private float _startTime;
        private float _dashTime;
        private float _colliderDiameter;
        private float _colliderRadius;
        private float _colliderHeight;
        [SerializeField]
        private LayerMask _dashMask;
        /// <summary>
        /// Layer 3 only, which is the layer DetermineDashPoint moves each hit object onto for its
        /// linecast.
        /// </summary>
        private LayerMask _lineCastMask = (1 << 3);

        private void Start()
        {
            _colliderRadius = _collider.radius;
            _colliderDiameter = (_colliderRadius * 2);
            _colliderHeight = _collider.height;
            _lookVector = transform.forward;
        }
        public void OnMove(InputAction.CallbackContext context)
        {
            Vector2 movementInput = context.ReadValue<Vector2>();
            InputBuffer.MovementInput = movementInput;

            _inputVector.x = InputBuffer.MovementInput.x;
            _inputVector.z = InputBuffer.MovementInput.y;
            _isoVector = IsoVectorConvert(_inputVector);

            // Zero input keeps the last facing and buffers no Walk, while _isoVector becomes zero
            // so Move stops.
            if (movementInput != Vector2.zero)
            {
                _lookVector.x = _transform.position.x + _isoVector.x;
                _lookVector.y = _transform.position.y;
                _lookVector.z = _transform.position.z + _isoVector.z;
                _transform.LookAt(_lookVector);
                InputBuffer.BufferInput(ActionType.Walk, 0.2f);
            }
        }
        public void Move()
        {
            // Each step is speed times frame time along the rotated input; for example, speed 5 at
            // 60 frames per second with full input moves about 0.083 units.
            _navMeshAgent.Move(Time.deltaTime * _playerStatsManager.MovementSpeed * _isoVector);
            if (InputBuffer.MovementInput != Vector2.zero)
            {
                _lookVector.x = _transform.position.x + _isoVector.x;
                _lookVector.y = _transform.position.y;
                _lookVector.z = _transform.position.z + _isoVector.z;
                _transform.LookAt(_lookVector);
            }
        }

        public void OnDash(InputAction.CallbackContext context)
        {
            if (context.started)
            {
                InputBuffer.BufferInput(ActionType.Dash, 0.2f);
            }
        }
        public bool StartDash()
        {
            _maxDistance = _playerStatsManager.DashRange;

            _transform.LookAt(_lookVector);

            Vector3 centerOfPlayer = _transform.position + Vector3.up * _colliderHeight / 2;

            // This is the landing point when nothing is hit: the first free spot on the NavMesh
            // found stepping back from full range, or the player's centre if there is none.
            _pointToDashTo = BoxCheckSpaceBetween(centerOfPlayer + _transform.forward * _maxDistance, centerOfPlayer);

            RaycastHit[] colliderHits = Physics.RaycastAll(centerOfPlayer, _transform.forward, _maxDistance, _dashMask).OrderBy(hit => hit.distance).ToArray();

            // RaycastAll results come in no set order, so they are sorted by distance here; the first
            // non-Dashable hit ends the dash, dropping it and every hit behind it.
            if (colliderHits.Length != 0)
            {
                var filterewRayCastHit = colliderHits.ToList();

                for (int i = 0; i < colliderHits.Length; i++)
                {
                    if (!colliderHits[i].collider.gameObject.CompareTag("Dashable"))
                    {
                        filterewRayCastHit.RemoveRange(i, colliderHits.Length - i);
                        // The dash range shrinks to the blocker's distance for DetermineDashPoint.
                        _maxDistance = colliderHits[i].distance;
                        break;
                    }
                }
                if (filterewRayCastHit.Count != 0)
                {
                    _pointToDashTo = DetermineDashPoint(filterewRayCastHit.ToArray(), _maxDistance);
                }
                else
                {
                    // When the first hit is a blocker, the player stops one collider radius short
                    // of it.
                    _pointToDashTo = _transform.position + _transform.forward * (_maxDistance - _colliderRadius);
                }
            }

            // Flattened to the player's height so the NavMesh test and the movement stay on the
            // ground plane.
            _pointToDashTo.y = _transform.position.y;

            if (!IsPointOnNavMesh(_pointToDashTo))
            {
                return false;
            }

            float distanceToPointToDashTo = Vector3.Distance(_transform.position, _pointToDashTo);
            if (distanceToPointToDashTo <= 0)
            {
                return false;
            }

            // Duration is distance over speed; for example, 6 units at a DashSpeed of 20 gives 0.3
            // s.
            _dashTime = distanceToPointToDashTo / _playerStatsManager.DashSpeed;

            // The agent stays off for the whole dash and is turned back on by Dash when it ends.
            _navMeshAgent.enabled = false;

            _startTime = Time.time;
            return true;
        }
        public bool Dash()
        {
            // Requires StartDash to have set _startTime and _dashTime; returns true while the dash
            // is still running.
            float endTime = _startTime + _dashTime;
            if (Time.time < endTime)
            {
                float frac = (Time.time - _startTime) / _dashTime;
                _rigidBody.MovePosition(Vector3.Lerp(_transform.position, _pointToDashTo, frac));
                return true;
            }

            _rigidBody.MovePosition(_pointToDashTo);
            // The look point goes with the player, so a dash from standstill afterwards keeps this direction.
            _lookVector = _pointToDashTo + _transform.forward;

            _navMeshAgent.enabled = true;

            CooldownHandler.Instance.SetOnCooldown(ActionType.Dash, _playerStatsManager.DashCooldown);
            return false;
        }
        private Vector3 DetermineDashPoint(RaycastHit[] hits, float dashRange)
        {
            Vector3 otherObjPoint = _pointToDashTo;
            Vector3 currentObjPoint = Vector3.zero;

            for (int i = 0; i < hits.Length; i++)
            {
                RaycastHit hit = hits[i];
                currentObjPoint = hit.point;
                // The hit object is moved to layer 3 only for the linecast, which finds its far
                // side from beyond it, then put back on its own layer.
                int originalLayer = hit.collider.gameObject.layer;
                hit.collider.gameObject.layer = 3;
                Vector3 highestPoint = Vector3.zero;
                RaycastHit hit2;
                // The line runs from dashRange beyond the hit back to the hit, so with only the
                // hit object on layer 3 it strikes that object's far side.
                if (Physics.Linecast(((currentObjPoint + _transform.forward * dashRange)), currentObjPoint, out hit2, _lineCastMask))
                {
                    highestPoint = hit2.point;
                }
                else
                {
                    highestPoint.x = otherObjPoint.x + 1;
                    highestPoint.z = otherObjPoint.z + 1;
                    highestPoint.y = otherObjPoint.y;
                }
                hit.collider.gameObject.layer = originalLayer;

                _pointToDashTo = BoxCheckSpaceBetween(otherObjPoint, highestPoint);
                // Returns the first box-check result that differs from the previous point;
                // otherwise this hit point becomes the start for the next hit.
                if (!_pointToDashTo.Equals(otherObjPoint))
                {
                    return _pointToDashTo;
                }
                otherObjPoint = currentObjPoint;
            }
            // When no hit gave a new point, the search runs between the last hit point and the
            // player.
            _pointToDashTo = BoxCheckSpaceBetween(currentObjPoint, _transform.position);
            return _pointToDashTo;
        }

        private Vector3 BoxCheckSpaceBetween(Vector3 start, Vector3 end)
        {
            // The result is positive only when start is farther from the player than end, so a
            // reversed pair skips the search and returns end.
            float spaceBetween = SpaceBetween(start, end);
            if (spaceBetween > _colliderDiameter)
            {
                // The first candidate is one radius back from start along the facing direction;
                // the overlap test uses a copy lifted 0.2 units, while the NavMesh test uses the
                // player's height.
                Vector3 boxcheckCenter = start - _transform.forward * _colliderRadius;
                Vector3 boxcheckCenter2 = boxcheckCenter;
                boxcheckCenter2.y += 0.2f;
                boxcheckCenter.y = _transform.position.y;
                // CheckBox takes half extents, so the box is one diameter wide and deep and one
                // collider height tall.
                Vector3 boxSize = new Vector3(_colliderRadius, _colliderHeight / 2, _colliderRadius);

                // Candidates step back 0.1 units at a time; with a radius of 0.5 and 5 units
                // between the points, about 45 are tried before the loop gives up and returns end.
                while (spaceBetween > _colliderRadius)
                {
                    if (!Physics.CheckBox(boxcheckCenter2, boxSize, Quaternion.identity, _dashMask)
                        && IsPointOnNavMesh(boxcheckCenter))
                    {
                        return boxcheckCenter;
                    }
                    spaceBetween -= 0.1f;
                    boxcheckCenter -= _transform.forward * 0.1f;
                    boxcheckCenter2.x = boxcheckCenter.x;
                    boxcheckCenter2.z = boxcheckCenter.z;
                }
            }
            return end;
        }

        private float SpaceBetween(Vector3 start, Vector3 end)
        {
            float distanceStartPoint = Vector3.Distance(start, _transform.position);
            float distanceEndPoint = Vector3.Distance(_transform.position, end);

            bool isEndPointCloser = distanceStartPoint > distanceEndPoint;
            float distanceBetweenPoints = Vector3.Distance(start, end);

            return isEndPointCloser ? distanceBetweenPoints : -distanceBetweenPoints;
        }

        public bool IsPointOnNavMesh(Vector3 point)
        {
            NavMeshHit navMeshHit;
            // SamplePosition searches within 3 units, and the point counts only if the nearest
            // NavMesh point has the same x and z, meaning it lies straight above or below.
            if (NavMesh.SamplePosition(point, out navMeshHit, 3f, NavMesh.AllAreas))
            {
                if (Mathf.Approximately(point.x, navMeshHit.position.x)
                    && Mathf.Approximately(point.z, navMeshHit.position.z))
                {
                    return true;
                }
            }
            return false;
        }

        private Vector3 IsoVectorConvert(Vector3 vector)
        {
            // Rotates the vector 45 degrees about Y; for example, straight-up input (0,0,1)
            // becomes about (0.707,0,0.707).
            var rotation_Matrix = Matrix4x4.Rotate(Quaternion.Euler(0, 45, 0));
            return rotation_Matrix.MultiplyPoint3x4(vector);
        }
    }
}
