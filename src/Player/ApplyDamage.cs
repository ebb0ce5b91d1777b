/*
 * Forwards every trigger this object's collider enters to the combat handler's basic-attack damage
 * routine.
 */
using UnityEngine;

namespace VALLATRO.Player
{
    public class ApplyDamage : MonoBehaviour
    {
        [SerializeField]
        private PlayerCombatHandler _playerCombatHandler;
        private void OnTriggerEnter(Collider other)
        {
            _playerCombatHandler.ApplyDamageToEnemy(other);
        }
    }
}
