/*
 * Turns player input callbacks for attack, special attack and ultimate into entries in the shared
 * input buffer, each held for 0.2 seconds.
 */
using UnityEngine;

namespace VALLATRO.Player
{
    public class PlayerActionInputHandler : MonoBehaviour
    {
        public void OnCombat()
        {
            InputBuffer.BufferInput(ActionType.Combat, 0.2f);
        }
        public void SpecialAttack()
        {
            // A special attack on cooldown is dropped here rather than buffered.
            if (!CooldownHandler.Instance.IsOnCooldown(ActionType.SpecialAttack))
            {
                InputBuffer.BufferInput(ActionType.SpecialAttack, 0.2f);
            }
        }
        public void OnUltimate()
        {
            InputBuffer.BufferInput(ActionType.Ultimate, 0.2f);
        }
    }
}
