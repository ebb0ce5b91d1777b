// Stand-in for Unity's message calls: a message is found by name on the type and its bases,
// private ones included, and only the most derived one is called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo> s_cache = new Dictionary<(Type, string), MethodInfo>();
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static MethodInfo Find(Type type, string message)
        {
            if (s_cache.TryGetValue((type, message), out MethodInfo found)) return found;
            for (Type t = type; t != null && t.Assembly != typeof(Messages).Assembly; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == message && !m.IsGenericMethodDefinition) { found = m; break; }
                }
                if (found != null) break;
            }
            s_cache[(type, message)] = found;
            return found;
        }

        /// <summary>A message on a scripting object that is no component (ScriptableObject).</summary>
        internal static void Invoke(object target, string message)
        {
            MethodInfo m = Find(target.GetType(), message);
            if (m == null) return;
            try { m.Invoke(target, null); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                if (Engine.ThrowExceptions) throw e.InnerException;
            }
        }

        /// <summary>Calls the message if the component has it; an exception is logged, as Unity does.</summary>
        internal static object Send(Component c, string message, params object[] args)
        {
            MethodInfo m = Find(c.GetType(), message);
            if (m == null) return null;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine && c is MonoBehaviour mb) Coroutines.Start(mb, routine);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                if (Engine.ThrowExceptions) throw e.InnerException;
                return null;
            }
        }
    }
}
