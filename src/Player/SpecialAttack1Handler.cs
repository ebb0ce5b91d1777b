using UnityEngine;

namespace VALLATRO.Player
{
    /// <summary>
    /// Script that handles the trigger of the SpecialAttack1
    /// </summary>
    public class SpecialAttack1Handler : Singleton<SpecialAttack1Handler>
    {
        /// <summary>
        /// Gameplay radius of the special attack area; VFXHandler adds its own offset when sizing
        /// the visual.
        /// </summary>
        [SerializeField] SphereCollider _specialAttack1Collider;

        #region Methods
        /// <summary>
        /// Sets the radius of the SpecialAttack1 trigger collider
        /// </summary>
        public void SetSpecialAttack1Radius(float radius)
        {
            _specialAttack1Collider.radius = radius;
        }
        #endregion
    }
}
