// A stand-in for the Unity engine: Unity's serialization rules, used by Instantiate, AddComponent and JsonUtility.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

internal static class Serializer
{
    private static readonly ConcurrentDictionary<Type, FieldInfo[]> fieldCache = new ConcurrentDictionary<Type, FieldInfo[]>();
    private static readonly Type[] stopTypes = { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };

    /// <summary>Public or [SerializeField] instance fields, not [NonSerialized] or readonly, of a serializable type.</summary>
    internal static FieldInfo[] GetSerializedFields(Type type)
    {
        return fieldCache.GetOrAdd(type, key =>
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = key; t is not null && Array.IndexOf(stopTypes, t) < 0; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool marked = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    bool excluded = f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly;
                    if (marked && !excluded && IsSerializableType(f.FieldType) && !fields.Exists(x => x.Name == f.Name))
                    {
                        fields.Add(f);
                    }
                }
            }
            return fields.ToArray();
        });
    }

    internal static bool IsSerializableType(Type t)
    {
        if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
        {
            return true;
        }
        if (t.IsArray)
        {
            // Jagged arrays and nested lists such as List<List<int>> pass as serializable in this
            // stub, unlike Unity, which does not serialize nested containers.
            return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            return IsSerializableType(t.GetGenericArguments()[0]);
        }
        if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || (t.Namespace ?? "").StartsWith("System", StringComparison.Ordinal))
        {
            return false;
        }
        return t.IsDefined(typeof(SerializableAttribute), false);
    }

    internal static bool RefersToObject(Type t)
    {
        if (t.IsArray)
        {
            return RefersToObject(t.GetElementType());
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            return RefersToObject(t.GetGenericArguments()[0]);
        }
        return typeof(Object).IsAssignableFrom(t);
    }

    /// <summary>Gives null serialized fields (lists, arrays, [Serializable] classes) an empty value, as Unity's serializer does.</summary>
    internal static void FillNulls(object value, int depth)
    {
        if (value is null || value is string || depth > 7 || (value is Object && depth > 0) || value.GetType().IsValueType)
        {
            return;
        }
        if (value is IList list)
        {
            foreach (object item in list)
            {
                FillNulls(item, depth + 1);
            }
            return;
        }
        if (value is not Object && !IsSerializableType(value.GetType()))
        {
            return;
        }
        foreach (FieldInfo field in GetSerializedFields(value.GetType()))
        {
            object current = field.GetValue(value);
            if (current is null && field.FieldType != typeof(string) && !typeof(Object).IsAssignableFrom(field.FieldType))
            {
                current = NewEmpty(field.FieldType);
                field.SetValue(value, current);
            }
            FillNulls(current, depth + 1);
        }
    }

    private static object NewEmpty(Type t)
    {
        if (t.IsArray)
        {
            return Array.CreateInstance(t.GetElementType(), 0);
        }
        if (t.IsAbstract || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) is null)
        {
            return null;
        }
        return Activator.CreateInstance(t, true);
    }

    // ---- Instantiate ----

    internal static Object Clone(Object original, Transform parent)
    {
        if (original is null)
        {
            throw new ArgumentException("The Object you want to instantiate is null.");
        }
        if (original is not GameObject && original is not Component)
        {
            // This stub makes a memberwise copy: every field, serialized or not, is copied, and
            // arrays, lists and class instances stay shared with the original. Unity instead
            // copies such objects through its serializer.
            Object shallow = original.ShallowCopy();
            shallow.name = original.name + "(Clone)";
            return shallow;
        }
        GameObject source = original as GameObject ?? ((Component)original).gameObject;
        Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        List<Component> sources = new List<Component>();
        GameObject root = CopyTree(source, map, sources);
        foreach (Component from in sources)
        {
            Component to = (Component)map[from];
            CopyFields(from, to, map, 0);
            FillNulls(to, 0);
        }
        root.name = source.name + "(Clone)";
        if (parent is not null)
        {
            root.transform.Attach(parent);
        }
        if (root.activeInHierarchy)
        {
            EngineHost.Activate(root);
        }
        return map[original];
    }

    /// <summary>Creates the copied objects and components (no messages yet) and maps originals to copies.</summary>
    private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<Component> sources)
    {
        GameObject copy = new GameObject(source.name);
        copy.layer = source.layer;
        copy.active = source.activeSelf;
        if (source.transform.GetType() != typeof(Transform))
        {
            copy.ReplaceTransform((Transform)Activator.CreateInstance(source.transform.GetType(), true));
        }
        map[source] = copy;
        foreach (Component c in source.components)
        {
            Component twin = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType(), true);
            if (c is not Transform)
            {
                twin.owner = copy;
                copy.components.Add(twin);
            }
            if (c is Behaviour behaviour)
            {
                ((Behaviour)twin).enabledFlag = behaviour.enabledFlag;
            }
            map[c] = twin;
            sources.Add(c);
        }
        foreach (Transform child in source.transform.children)
        {
            CopyTree(child.gameObject, map, sources).transform.Attach(copy.transform);
        }
        return copy;
    }

    private static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
    {
        foreach (FieldInfo field in GetSerializedFields(from.GetType()))
        {
            field.SetValue(to, CopyValue(field.GetValue(from), map, depth));
        }
    }

    /// <summary>Deep-copies serializable values; references into the copied tree point at the copies.</summary>
    private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
    {
        if (value is null || value is string || depth > 10)
        {
            return value;
        }
        if (value is Object reference)
        {
            return map.TryGetValue(reference, out Object twin) ? twin : reference;
        }
        Type type = value.GetType();
        if (type.IsValueType)
        {
            if (!type.IsPrimitive && !type.IsEnum)
            {
                CopyFields(value, value, map, depth + 1);
            }
            return value;
        }
        if (value is Array array)
        {
            Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
            for (int i = 0; i < array.Length; i++)
            {
                copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
            }
            return copy;
        }
        if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            IList copy = (IList)Activator.CreateInstance(type);
            foreach (object item in list)
            {
                copy.Add(CopyValue(item, map, depth + 1));
            }
            return copy;
        }
        if (IsSerializableType(type))
        {
            object copy = NewEmpty(type) ?? RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, copy, map, depth + 1);
            return copy;
        }
        return value;
    }
}
