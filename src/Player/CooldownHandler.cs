/*
 * Tracks per-action cooldowns in two parallel lists, where entry i of _durations is the remaining
 * seconds of entry i of _actions. Update counts every entry down each frame and drops expired
 * pairs, and IsOnCooldown stays true until that drop.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VALLATRO.Player
{
    public class CooldownHandler : DontDestroyOnLoadSingleton<CooldownHandler>
    {
        private readonly List<ActionType> _actions = new();
        private readonly List<float> _durations = new(); 
        /// <summary>
        /// Expired indices are pushed in ascending order, so popping yields them highest first;
        /// removing from the end first keeps the lower indices valid. Example: if indices 1 and 3
        /// expire, 3 is removed, then 1.
        /// </summary>
        private readonly Stack<int> _removalStack = new(); 

        private void Update()
        {
            for (int i = 0; i < _actions.Count; i++)
            {
                _durations[i] -= Time.deltaTime;
                if (_durations[i] <= 0) 
                {
                    _removalStack.Push(i);
                }
            }

            int removalCount = _removalStack.Count;
            for (int i = 0; i < removalCount; i++)
            {
                int lastElement = _removalStack.Pop();
                _actions.RemoveAt(lastElement);
                _durations.RemoveAt(lastElement);
            }
        }

        public bool IsOnCooldown(ActionType actionType)
        {
            return _actions.Contains(actionType);
        }

        /// <summary>
        /// An action that is already cooling down is left as is: a second call neither resets nor
        /// extends its time.
        /// </summary>
        public void SetOnCooldown(ActionType actionType, float duration)
        {
            if (!_actions.Contains(actionType))
            {
                _actions.Add(actionType);
                _durations.Add(duration);
            }
        }
        
    }
}
