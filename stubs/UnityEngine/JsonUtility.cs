// Stand-in for Unity's JsonUtility and for the serializer rules behind it: the public and
// [SerializeField] fields of the whole class chain (no properties, [NonSerialized] left out),
// enums as numbers, [Serializable] classes nested, arrays and lists. The same rules give new
// components their serialized defaults and let Instantiate copy components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream))
                WriteObject(writer, obj, 0);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        /// <summary>
        /// Unity refuses to build a new MonoBehaviour or ScriptableObject here and throws an
        /// ArgumentException, so such objects can only be filled through FromJsonOverwrite; this
        /// stub creates an object of any type, without running a constructor when the type has none
        /// without parameters.
        /// </summary>
        public static object FromJson(string json, Type type)
        {
            object obj = Create(type);
            FromJsonOverwrite(json, obj);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
                Read(doc.RootElement, objectToOverwrite, false);
        }

        // ---- the serializer's rules ----

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType) chain.Insert(0, t);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && Serializable(f.FieldType))
                        yield return f;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum || typeof(Object).IsAssignableFrom(t)) return true;
            Type element = Element(t);
            if (element != null) return Element(element) == null && Serializable(element);
            return !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static Type Element(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        internal static object Create(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        static object Empty(Type t)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            return Create(t);
        }

        /// <summary>As Unity's serializer does for a new component: no null strings, lists or [Serializable] objects.</summary>
        internal static void InitSerializedFields(object obj)
        {
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
                if (f.GetValue(obj) == null && !typeof(Object).IsAssignableFrom(f.FieldType))
                    f.SetValue(obj, Empty(f.FieldType));
        }

        /// <summary>Instantiate: copies the serialized fields, pointing references inside the copy at the copy.</summary>
        internal static void CopySerializedFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CloneValue(f.GetValue(from), f.FieldType, map));
        }

        static object CloneValue(object value, Type type, Dictionary<object, object> map)
        {
            if (value == null || type.IsPrimitive || value is string || type.IsEnum) return value;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            Type element = Element(type);
            if (element != null)
            {
                return Collection(type, element, ((IEnumerable)value).Cast<object>().Select(v => CloneValue(v, element, map)).ToList());
            }
            object copy = Create(value.GetType());
            CopySerializedFields(value, copy, map);
            return copy;
        }

        /// <summary>An array or a list of the field's type holding the items.</summary>
        static object Collection(Type type, Type element, List<object> items)
        {
            IList collection = type.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Create(type);
            for (int i = 0; i < items.Count; i++)
                if (type.IsArray) collection[i] = items[i];
                else collection.Add(items[i]);
            return collection;
        }

        // ---- writing ----

        static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            w.WriteStartObject();
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                w.WritePropertyName(f.Name);
                WriteValue(w, f.GetValue(obj), f.FieldType, depth);
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type t, int depth)
        {
            if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
            else if (t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v));
            else if (t == typeof(float) || t == typeof(double)) w.WriteNumberValue(Convert.ToDouble(v));
            else if (t.IsPrimitive) w.WriteNumberValue(Convert.ToInt64(v));
            else if (typeof(Object).IsAssignableFrom(t))
            {
                w.WriteStartObject();
                // The number written is the runtime hash code of the object, not a Unity instance
                // ID, so two different objects can give the same value.
                w.WriteNumber("instanceID", v == null ? 0 : RuntimeHelpers.GetHashCode(v));
                w.WriteEndObject();
            }
            else if (Element(t) != null)
            {
                w.WriteStartArray();
                if (v != null) foreach (object item in (IEnumerable)v) WriteValue(w, item, Element(t), depth);
                w.WriteEndArray();
            }
            else if (depth < 7) WriteObject(w, v ?? Create(t), depth + 1);
            else w.WriteNullValue();
        }

        // ---- reading ----

        /// <summary>Fills the fields present in the JSON; with assets, an object field holds a Resources path.</summary>
        internal static void Read(JsonElement json, object target, bool assets)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
                if (json.TryGetProperty(f.Name, out JsonElement value))
                    f.SetValue(target, ReadValue(value, f.FieldType, f.GetValue(target), assets));
        }

        static object ReadValue(JsonElement v, Type t, object current, bool assets)
        {
            if (typeof(Object).IsAssignableFrom(t))
                return assets && v.ValueKind == JsonValueKind.String ? Resources.Load(v.GetString(), t) : current;
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v.GetString();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum)
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
            if (t == typeof(float)) return (float)v.GetDouble();
            if (t == typeof(double)) return v.GetDouble();
            if (t.IsPrimitive) return System.Convert.ChangeType(v.GetInt64(), t);
            Type element = Element(t);
            if (element != null)
            {
                return Collection(t, element, v.EnumerateArray().Select(e => ReadValue(e, element, null, assets)).ToList());
            }
            object obj = current ?? Create(t);
            Read(v, obj, assets);
            return obj;
        }
    }
}
