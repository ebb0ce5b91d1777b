/*
 * Singleton holding the player's effect references. GameObject effects are toggled with SetActive,
 * while VisualEffect effects are triggered with Play. Radius-based effects first receive the stat
 * radius plus an offset, so they appear slightly larger than the trigger colliders sized from the
 * same stat. Start hides every GameObject effect, and the parameter name and offset are assigned
 * there.
 */
using VALLATRO.Player;
using UnityEngine;
using UnityEngine.VFX;

namespace VALLATRO.Player
{
    /// <summary>
    /// Handles all the VFX
    /// This includes: Ultimates VFX, Dash, Basic attack, Movement speed buff
    /// </summary>
    public class VFXHandler : Singleton<VFXHandler>
    {
        [Header("VFX")]
        [SerializeField] PlayerStatsManager _playerStatsManager;

        [SerializeField] GameObject _movespeedBuffVFX_leftLeg;
        [SerializeField] GameObject _movespeedBuffVFX_rightLeg;
        [SerializeField] GameObject _fireUltimateVFX;
        [SerializeField] GameObject _basicAttack1VFX;
        [SerializeField] GameObject _basicAttack2VFX;
        [SerializeField] VisualEffect _WaterUltimateVFX;

        [SerializeField] VisualEffect _specialAttack1_StartVFX;
        [SerializeField] VisualEffect _specialAttack1_EndVFX;
        [SerializeField] VisualEffect _dashVFX;
        [SerializeField] VisualEffect _basicAttack3VFX;

        /// <summary>
        /// Must match an exposed float property in each visual effect graph that receives it.
        /// </summary>
        string _effectParameterName;

        float _vfxRadiusOffset;
        #region Unity Methods
        void Start()
        {
            _effectParameterName = "radius";
            _movespeedBuffVFX_leftLeg.SetActive(false);
            _movespeedBuffVFX_rightLeg.SetActive(false);
            _fireUltimateVFX.SetActive(false);
            _basicAttack1VFX.SetActive(false);
            _basicAttack2VFX.SetActive(false);

            // Added to every radius sent to an effect. For example, a 3-unit radius becomes 3.5.
            _vfxRadiusOffset = 0.5f;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Shows FireUltimate VFX
        /// </summary>
        public void SetFireUltimateVFX(bool isActive)
        {
            // The leg effects show the movement-speed buff, so they switch together with the fire
            // ultimate.
            _movespeedBuffVFX_leftLeg.SetActive(isActive);
            _movespeedBuffVFX_rightLeg.SetActive(isActive);
            _fireUltimateVFX.SetActive(isActive);
        }

        /// <summary>
        /// Shows BasicAttack1VFX
        /// </summary>
        public void SetBasicAttack1VFX(bool isActive)
        {
            _basicAttack1VFX.SetActive(isActive);
        }

        /// <summary>
        /// Shows BasicAttack2VFX
        /// </summary>
        public void SetBasicAttack2VFX(bool isActive)
        {
            _basicAttack2VFX.SetActive(isActive);
        }

        /// <summary>
        /// Shows Dash VFX
        /// </summary>
        public void StartDashVFX()
        {
            // VisualEffect effects stay enabled and are only replayed, unlike the GameObject
            // effects that are switched on and off.
            _dashVFX.Play();
        }

        /// <summary>
        /// Shows SpecialAttack1_Start VFX
        /// </summary>
        public void StartSpecialAttack1_StartVFX()
        {
            // Uses the same base radius that sizes the SpecialAttack1 trigger collider, which puts
            // the effect edge 0.5 beyond the collider.
            _specialAttack1_StartVFX.SetFloat(_effectParameterName, _playerStatsManager.SpecialAttack1BaseRadius + _vfxRadiusOffset);
            _specialAttack1_StartVFX.Play();
        }
        /// <summary>
        /// Shows SpecialAttack1_End VFX
        /// </summary>
        public void StartSpecialAttack1_EndVFX()
        {
            _specialAttack1_EndVFX.SetFloat(_effectParameterName, _playerStatsManager.SpecialAttack1BaseRadius + _vfxRadiusOffset);
            _specialAttack1_EndVFX.Play();
        }

        /// <summary>
        /// Shows WaterUltimateBurstVFX
        /// </summary>
        public void StartWaterUltimateVFX()
        {
            // The radius is set before Play, so each burst picks up the current
            // BaseWaterUltimateRadius.
            _WaterUltimateVFX.SetFloat(_effectParameterName, _playerStatsManager.BaseWaterUltimateRadius + _vfxRadiusOffset);

            _WaterUltimateVFX.Play();
        }
        /// <summary>
        /// Shows BasicAttack3VFX
        /// </summary>
        public void StartBasicAttack3()
        {
            _basicAttack3VFX.Play();
        }
        #endregion
    }
}
