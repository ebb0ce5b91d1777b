/*
 * Forwards each collider entering this object's trigger to the assigned PlayerCombatHandler, which
 * applies special-attack damage to it.
 */
using UnityEngine;
using VALLATRO.Player;
using UnityEngine.Playables;

namespace VALLATRO
{
    public class ApplySpecialAttackDamage : MonoBehaviour
    {
        [SerializeField]
        private PlayerCombatHandler _playerCombatHandler;

        private void OnTriggerEnter(Collider other)
        {
            _playerCombatHandler.ApplySpecialAttackDamageToEnemy(other);
        }
    }
}
