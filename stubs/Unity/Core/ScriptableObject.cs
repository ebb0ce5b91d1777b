// Stand-in for UnityEngine.ScriptableObject.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type);
            so.name = "";
            Enable(so);
            return so;
        }

        internal static void Enable(ScriptableObject so)
        {
            Messages.Invoke(so, "Awake");
            Messages.Invoke(so, "OnEnable");
        }
    }
}
