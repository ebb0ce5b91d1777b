/*
 * Exposes an inspector-assigned array of point transforms through a getter.
 */
using UnityEngine;

namespace VALLATRO
{
    public class MiniBossHeadMovePoints : MonoBehaviour
    {
        [SerializeField] private Transform[] movePoints;

        public Transform[] MovePoints => movePoints;
    }
}
