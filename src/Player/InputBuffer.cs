/*
 * Keeps recently pressed actions for a short window in static parallel lists, so an action can
 * still be queried shortly after its press; it also stores the latest movement and look input for
 * other code. The static state is shared by every instance, but it only counts down while an
 * instance runs Update.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VALLATRO.Player
{
    public class InputBuffer : DontDestroyOnLoadSingleton<InputBuffer>
    {
        private static readonly List<ActionType> _actions = new();
        private static readonly List<float> _durations = new();
        private static Vector2 _movementInput;
        private static Vector3 _lookVector;

        public static Vector2 MovementInput { get => _movementInput; set => _movementInput = value; }
        public static Vector3 LookVector
        {
            get => _lookVector;
            set => _lookVector = value;
        }

        /// <summary>
        /// Duplicates are appended, each with its own timer; by default an entry lasts 0.2 seconds.
        /// </summary>
        public static void BufferInput(ActionType action, float duration = 0.2f)
        {
            _actions.Add(action);
            _durations.Add(duration);
        }

        public static bool IsInputBuffered(ActionType action)
        {
            return _actions.Contains(action);
        }

        private void Update()
        {
            // Walk never expires while movement input is non-zero; once input is zero its time is
            // set to 0 and it is removed in the same pass. Walking backwards keeps indices valid
            // across RemoveAt.
            for (int i = _durations.Count - 1; i >= 0; i--)
            {
                if (_actions[i] == ActionType.Walk && _movementInput == Vector2.zero)
                {
                    _durations[i] = 0f;
                }
                else if (_actions[i] == ActionType.Walk && _movementInput != Vector2.zero) { continue; }

                _durations[i] -= Time.deltaTime;
                if (_durations[i] <= 0)
                {
                    _durations.RemoveAt(i);
                    _actions.RemoveAt(i);
                }
            }
        }
    }
}
