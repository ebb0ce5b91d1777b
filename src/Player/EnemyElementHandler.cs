/*
 * Gives an enemy one Fire and one Water element, both built in Awake from the enemy's IDamageable
 * and the player's stats. SetElement chooses the current element, StartElement starts it and
 * Update ticks it every frame, so SetElement has to run before StartElement.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VALLATRO.Player
{
    public class EnemyElementHandler : MonoBehaviour
    {
        private readonly Dictionary<ElementType, Element> _elements = new ();
        private Element _currentelement;
        private IDamageable _enemy;
        private PlayerStatsManager _playerStatsManager;

        private void Awake()
        {
            _enemy = GetComponent<IDamageable>();
            // PlayerCombatHandler.Instance has to exist before this enemy awakes.
            _playerStatsManager = PlayerCombatHandler.Instance.GetPlayerStatsManager();
            SetupElements();
        }

        private void Update()
        {
            if (_currentelement != null)
            {
                _currentelement.Update();
            }
        }

        public void SetElement(ElementType elementType)
        {
            // Only Fire and Water are in the dictionary, so any other type throws
            // KeyNotFoundException; switching back to an element reuses the same instance.
            _currentelement = _elements[elementType];
        }

        public void StartElement()
        {
            _currentelement.Start();
        }

        private void SetupElements()
        {
            _elements.Add(ElementType.Fire, new Fire(_enemy, _playerStatsManager));
            _elements.Add(ElementType.Water, new Water(_enemy, _playerStatsManager));
        }
    }
}
