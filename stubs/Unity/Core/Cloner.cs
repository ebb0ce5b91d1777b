// Stand-in for Unity's Instantiate: copies serialized fields, and points references that lead
// inside the original at the matching copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>The fields Unity serializes: public or [SerializeField], of a serializable type.
        /// In the stand-in's own components every field is state to keep, so all are copied.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (s_fields.TryGetValue(type, out FieldInfo[] cached)) return cached;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                bool own = t.Assembly == typeof(Cloner).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (own ? !typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsNotSerialized : IsSerialized(f)) list.Add(f);
                }
            }
            return s_fields[type] = list.ToArray();
        }

        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializableType(f.FieldType);
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            // Because the element test recurses, jagged arrays and Lists of Lists pass here, while
            // Unity serializes no nested containers.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            // Any class or struct from this assembly counts as serializable even without
            // [Serializable], which Unity requires of custom types.
            if (t.Assembly == typeof(Cloner).Assembly) return true;
            if (t.Assembly == typeof(object).Assembly) return false;
            return t.IsSerializable;
        }

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so) return CloneAsset(so);

            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            bool was = Engine.CreatingAssets;
            Engine.CreatingAssets = true;
            try
            {
                copy = CopyTree(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            }
            finally { Engine.CreatingAssets = was; }

            copy.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.localPosition = position.Value;
                copy.transform.localRotation = rotation.Value;
            }
            else if (worldSpace)
            {
                copy.transform.localPosition = source.transform.position;
                copy.transform.localRotation = source.transform.rotation;
            }

            var trees = new List<GameObject>();
            foreach (object o in map.Values) if (o is GameObject g) trees.Add(g);
            bool asset = Engine.CreatingAssets;
            foreach (GameObject g in trees)
            {
                g.isAsset = asset;
                if (!asset) Engine.Register(g);
            }
            if (parent != null) copy.transform.SetParent(parent, position.HasValue || worldSpace);
            if (!asset && copy.activeInHierarchy) Engine.Build(() => { foreach (GameObject g in trees) if (g.activeInHierarchy) foreach (Component c in g.components) Engine.Awaken(c); });
            return original is GameObject ? copy : (Object)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelfField = source.activeSelfField;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed) map[c] = copy.AttachComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        internal static ScriptableObject CloneAsset(ScriptableObject original)
        {
            var copy = (ScriptableObject)Activator.CreateInstance(original.GetType());
            CopyFields(original, copy, null);
            copy.name = original.name + "(Clone)";
            ScriptableObject.Enable(copy);
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            (from as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            (to as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }

        private static object CopyValue(object value, Type type, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map != null && map.TryGetValue(o, out object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate) return value;
            if (value is Array array)
            {
                var result = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(CopyValue(array.GetValue(i), t.GetElementType(), map), i);
                return result;
            }
            if (value is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var result = (IList)Activator.CreateInstance(t);
                foreach (object item in list) result.Add(CopyValue(item, t.GetGenericArguments()[0], map));
                return result;
            }
            if (t.IsValueType && t.Assembly == typeof(Cloner).Assembly) return value;
            // A value whose type is not counted as serializable, such as a Dictionary field in one
            // of this assembly's components, becomes the same object in both the original and the
            // copy. Unity instead leaves such a field at the clone's own initial value.
            if (!IsSerializableType(t)) return value;
            object copy = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
