/*
 * Exposes the serialized attack hitboxes. Callers get the array itself, so changing its elements
 * affects this component.
 */
using UnityEngine;

namespace VALLATRO.Enemy
{
    public class MeleeAttackParts : MonoBehaviour
    {
        [SerializeField] private BoxCollider[] attackColliders;

        public BoxCollider[] AttackColliders()
        {
            return attackColliders;
        }
    }
}
