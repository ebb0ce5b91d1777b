// Stand-in for the Input System package (UnityEngine.InputSystem): PlayerInput, actions and their callbacks, and the mouse, driven by host hooks.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase { Waiting, Started, Performed, Canceled }

    public enum InputActionType { Value, Button }

    /// <summary>
    /// An action. The host drives it: Press raises started and performed, Release raises canceled.
    /// A Button action's value is 1f while pressed; a Value action carries the value given.
    /// </summary>
    public class InputAction
    {
        private string _name;
        private InputActionType _type;
        [NonSerialized] private InputActionPhase _phase = InputActionPhase.Waiting;
        [NonSerialized] private object _value;

        public InputAction() : this(null) { }
        public InputAction(string name = null, InputActionType type = InputActionType.Value)
        {
            _name = name;
            _type = type;
        }

        public string name => _name;

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        /// <summary>
        /// Host hook. Button action: started then performed, with the value (default 1f); pressing a
        /// button that is still down first releases it (canceled). Value action: started if not
        /// already in progress, then performed with the value.
        /// </summary>
        public void Press(object value = null)
        {
            if (_type == InputActionType.Button)
            {
                if (_phase == InputActionPhase.Started || _phase == InputActionPhase.Performed) Release();
                _value = value ?? 1f;
                Raise(InputActionPhase.Started, started);
                Raise(InputActionPhase.Performed, performed);
            }
            else
            {
                _value = value;
                if (_phase != InputActionPhase.Started && _phase != InputActionPhase.Performed)
                    Raise(InputActionPhase.Started, started);
                Raise(InputActionPhase.Performed, performed);
            }
        }

        /// <summary>Host hook: canceled with the default value (only if the action is in progress).</summary>
        public void Release()
        {
            if (_phase != InputActionPhase.Started && _phase != InputActionPhase.Performed) return;
            _value = null;
            Raise(InputActionPhase.Canceled, canceled);
            _phase = InputActionPhase.Waiting;
        }

        private void Raise(InputActionPhase phase, Action<CallbackContext> handlers)
        {
            _phase = phase;
            if (handlers == null) return;
            var context = new CallbackContext(phase, _value);
            foreach (Action<CallbackContext> h in handlers.GetInvocationList())
            {
                try { h(context); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    if (Engine.ThrowExceptions) throw;
                }
            }
        }

        internal static TValue Convert<TValue>(object value) where TValue : struct
        {
            switch (value)
            {
                case null: return default;
                case TValue v: return v;
            }
            object result = null;
            if (typeof(TValue) == typeof(float)) result = Magnitude(value);
            else if (typeof(TValue) == typeof(bool)) result = Magnitude(value) >= 0.5f;
            else if (typeof(TValue) == typeof(Vector2) && value is Vector3 v3) result = (Vector2)v3;
            else if (typeof(TValue) == typeof(Vector3) && value is Vector2 v2) result = (Vector3)v2;
            else if (typeof(TValue) == typeof(Vector2) && (value is float || value is int || value is double)) result = new Vector2(Magnitude(value), 0f);
            if (result == null)
                throw new InvalidOperationException($"Cannot read value of type '{typeof(TValue).Name}' from an action holding a '{value.GetType().Name}'");
            return (TValue)result;
        }

        internal static float Magnitude(object value)
        {
            switch (value)
            {
                case null: return 0f;
                case float f: return Math.Abs(f);
                case double d: return (float)Math.Abs(d);
                case int i: return Math.Abs(i);
                case bool b: return b ? 1f : 0f;
                case Vector2 v: return v.magnitude;
                case Vector3 v: return v.magnitude;
                default: return 1f;
            }
        }

        public override string ToString() => _name;

        public struct CallbackContext
        {
            private readonly InputActionPhase _phase;
            private readonly object _value;

            internal CallbackContext(InputActionPhase phase, object value)
            {
                _phase = phase;
                _value = value;
            }

            public bool started => _phase == InputActionPhase.Started;
            public bool performed => _phase == InputActionPhase.Performed;

            public TValue ReadValue<TValue>() where TValue : struct => Convert<TValue>(_value);
        }
    }

    /// <summary>A set of actions; the host adds them with AddAction. Names match without regard to case.</summary>
    public class InputActionAsset : ScriptableObject
    {
        private List<InputAction> _actions = new List<InputAction>();

        /// <summary>Host hook: adds an action (a Button by default) and returns it; an existing one of that name is returned as it is.</summary>
        public InputAction AddAction(string name, InputActionType type = InputActionType.Button)
        {
            InputAction found = FindAction(name);
            if (found != null) return found;
            var action = new InputAction(name, type);
            _actions.Add(action);
            return action;
        }

        /// <summary>By name, or "map/name" (the map part is ignored); null if none unless throwIfNotFound.</summary>
        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            if (actionNameOrId == null) throw new ArgumentNullException(nameof(actionNameOrId));
            string name = actionNameOrId;
            int slash = name.LastIndexOf('/');
            if (slash >= 0) name = name.Substring(slash + 1);
            foreach (InputAction a in _actions)
                if (string.Equals(a.name, name, StringComparison.OrdinalIgnoreCase)) return a;
            if (throwIfNotFound) throw new ArgumentException($"No action '{actionNameOrId}' in '{this.name}'", nameof(actionNameOrId));
            return null;
        }
    }

    /// <summary>Holds the player's actions. Handlers bound with Bind ("Invoke Unity Events") run only while it is active and enabled.</summary>
    public class PlayerInput : MonoBehaviour
    {
        [SerializeField] private InputActionAsset m_Actions;

        public InputActionAsset actions { get => m_Actions; set => m_Actions = value; }

        /// <summary>
        /// Host hook, as an action event set up in the inspector: the handler gets the action's
        /// started, performed and canceled callbacks while this component is active and enabled.
        /// The action is added to the asset if missing.
        /// </summary>
        public InputAction Bind(string actionName, Action<InputAction.CallbackContext> handler, InputActionType type = InputActionType.Button)
        {
            if (m_Actions == null) m_Actions = ScriptableObject.CreateInstance<InputActionAsset>();
            InputAction action = m_Actions.AddAction(actionName, type);
            Action<InputAction.CallbackContext> routed = ctx => { if (this != null && isActiveAndEnabled) handler(ctx); };
            action.started += routed;
            action.performed += routed;
            action.canceled += routed;
            return action;
        }
    }

    /// <summary>The mouse. Its position is the pointer that legacy Input.mousePosition reads too.</summary>
    public class Mouse
    {
        private static readonly Mouse s_current = new Mouse();

        public static Mouse current => s_current;

        public Vector2Control position { get; } = new Vector2Control(() => Input.mousePosition);
    }
}

namespace UnityEngine.InputSystem.Controls
{
    public class Vector2Control
    {
        private readonly Func<Vector2> _read;
        internal Vector2Control(Func<Vector2> read) { _read = read; }
        public Vector2 ReadValue() => _read();
    }
}
