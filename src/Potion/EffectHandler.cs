/*
 * Runs the player's active potion effects. It listens for Potion.PotionConsumed, applies each new
 * effect to the stats manager and keeps its remaining seconds in a list parallel to
 * _activeEffects. Update counts these down and calls End on each expired effect before dropping
 * it. Effects are identified by the PotionEffect reference from the potion data, so drinking one
 * that is already active only resets its timer.
 */
using UnityEngine;
using System.Collections.Generic;
using VALLATRO.Player;

namespace VALLATRO.Potion
{
    public class EffectHandler : MonoBehaviour
    {
        [SerializeField] private PlayerStatsManager _playerStatsManager;
        public PlayerStatsManager PlayerStatsManager { get { return _playerStatsManager; } }

        private readonly List<PotionEffect> _activeEffects = new();
        private readonly List<float> _effectDurations = new();

        void Start()
        {
            Potion.PotionConsumed.AddListener(AddPotionEffect);
        }

        private void OnDestroy()
        {
            Potion.PotionConsumed.RemoveListener(AddPotionEffect);
        }

        private void Update()
        {
            // Walks backwards so that RemoveAt does not skip the next entry.
            for (int i = _activeEffects.Count - 1; i >= 0; i--)
            {
                _effectDurations[i] -= Time.deltaTime;
                if (_effectDurations[i] <= 0f)
                {
                    RemovePotionEffect(i);
                }
            }
        }
        public void AddPotionEffect(SO_PotionData potionData)
        {
            if (potionData != null)
            {
                DebugLogger.Log($"_activeEffects.Count: {_activeEffects.Count}");

                var effect = potionData.PotionEffect;
                float duration = potionData.Duration;

                // Replaces rather than adds the remaining time and does not call Apply again, so
                // the stat is scaled only once. Example: with 10 s left, a 30 s potion of the same
                // effect sets the timer to 30 s.
                if (_activeEffects.Contains(effect))
                {
                    int index = _activeEffects.IndexOf(effect);
                    _effectDurations[index] = duration;

                    DebugLogger.Log($"Extended Potion Effect Duration.");
                }
                else
                {
                    _activeEffects.Add(effect);
                    _effectDurations.Add(duration);

                    effect.Apply(potionData, PlayerStatsManager);
                    DebugLogger.Log($"Added new Potion Effect to Active Effects.");
                }
            }
        }

        private void RemovePotionEffect(int index)
        {
            _activeEffects[index].End();
            _activeEffects.RemoveAt(index);
            _effectDurations.RemoveAt(index);
        }

        /// <summary>
        /// The effect must be active; otherwise IndexOf gives -1 and the indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public float GetEffectDuration(PotionEffect effect)
        {
            int index = _activeEffects.IndexOf(effect);
            return _effectDurations[index];
        }
    }
}
