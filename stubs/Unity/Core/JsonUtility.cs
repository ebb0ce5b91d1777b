// Stand-in for UnityEngine.JsonUtility: the fields Unity serializes, written and read through
// System.Text.Json; ISerializationCallbackReceiver is called where a type implements it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint)
            => obj == null ? "" : ToNode(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            object target = New(type);
            Fill(target, JsonNode.Parse(json).AsObject());
            return target;
        }

        private static object New(Type type)
            => type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) is ConstructorInfo c
                ? c.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);

        private static JsonObject ToNode(object obj)
        {
            (obj as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            var node = new JsonObject();
            foreach (FieldInfo f in Cloner.SerializedFields(obj.GetType()))
                node[f.Name] = ValueNode(f.GetValue(obj), f.FieldType);
            return node;
        }

        private static JsonNode ValueNode(object value, Type type)
        {
            switch (value)
            {
                // A null field of a plain serializable class is written as JSON null here; Unity
                // never writes null for such a field and writes an object with the default field
                // values instead.
                case null: return typeof(IList).IsAssignableFrom(type) ? new JsonArray() : null;
                case Object o: return new JsonObject { ["instanceID"] = o.GetInstanceID() };
                case string s: return JsonValue.Create(s);
                case bool b: return JsonValue.Create(b);
                case Enum e: return JsonValue.Create(Convert.ToInt64(e));
                case IList list:
                    var array = new JsonArray();
                    foreach (object item in list) array.Add(ValueNode(item, item?.GetType() ?? typeof(object)));
                    return array;
            }
            // Every primitive number is written as a double here, so a long beyond 2^53 loses
            // precision; Unity writes integer fields as integer literals.
            if (value.GetType().IsPrimitive) return JsonValue.Create(Convert.ToDouble(value));
            return ToNode(value);
        }

        private static void Fill(object target, JsonObject node)
        {
            foreach (FieldInfo f in Cloner.SerializedFields(target.GetType()))
            {
                if (!node.TryGetPropertyValue(f.Name, out JsonNode value)) continue;
                f.SetValue(target, Read(value, f.FieldType, f.GetValue(target)));
            }
            (target as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }

        private static object Read(JsonNode node, Type type, object current)
        {
            if (node == null) return typeof(Object).IsAssignableFrom(type) ? null : current;
            if (typeof(Object).IsAssignableFrom(type)) return current;
            if (type == typeof(string)) return node.GetValue<string>();
            if (type == typeof(bool)) return node.GetValue<bool>();
            if (type.IsEnum) return Enum.ToObject(type, node.GetValue<long>());
            if (type.IsPrimitive) return Convert.ChangeType(node.GetValue<double>(), type);
            if (type.IsArray)
            {
                JsonArray items = node.AsArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(Read(items[i], type.GetElementType(), null), i);
                return array;
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                Type element = type.GetGenericArguments()[0];
                foreach (JsonNode item in node.AsArray()) list.Add(Read(item, element, null));
                return list;
            }
            object target = current ?? New(type);
            Fill(target, node.AsObject());
            return target;
        }
    }
}
