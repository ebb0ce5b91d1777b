/*
 * Potion asset data layered on item data: duration in seconds, an effect value and the effect
 * component to run.
 */
using UnityEngine;

namespace VALLATRO.Potion
{
    [CreateAssetMenu(fileName = "New PotionData", menuName = "ScriptableObjects/Potion Data")]
    public class SO_PotionData : SO_ItemData
    {
        [SerializeField] private bool _isSpecial = false;
        public bool IsSpecial => _isSpecial;

        [SerializeField] private float _duration = 0f;
        public float Duration => _duration;

        /// <summary>
        /// Filled from the UI prefab by OnValidate, so every potion built from this data shares
        /// that one component, which EffectHandler uses as its key.
        /// </summary>
        [SerializeField] private PotionEffect _potionEffect;
        public PotionEffect PotionEffect => _potionEffect;

        [SerializeField] private float _effectValue = 0f;
        public float EffectValue => _effectValue;

        [SerializeField] private float _aoEradius = 0f;
        public float AoEradius => _aoEradius;

        /// <summary>
        /// Runs in the editor; if the prefab has no PotionEffect the field becomes null, and with
        /// no prefab the field keeps its value.
        /// </summary>
        private void OnValidate()
        {
            if (UIprefab != null)
            {
                _potionEffect = UIprefab.GetComponent<PotionEffect>();
            }
        }
    }
}
