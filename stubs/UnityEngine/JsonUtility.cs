// A stand-in for the Unity engine: JsonUtility through System.Text.Json, with Unity's field rules.
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine;

public static class JsonUtility
{
    private static readonly JsonSerializerOptions compact = CreateOptions(false);
    private static readonly JsonSerializerOptions pretty = CreateOptions(true);

    private static JsonSerializerOptions CreateOptions(bool indented)
    {
        DefaultJsonTypeInfoResolver resolver = new DefaultJsonTypeInfoResolver();
        resolver.Modifiers.Add(UseSerializedFields);
        return new JsonSerializerOptions { WriteIndented = indented, TypeInfoResolver = resolver };
    }

    /// <summary>An object's JSON members are its serialized fields (a null string is written as ""); engine object references are skipped.</summary>
    private static void UseSerializedFields(JsonTypeInfo info)
    {
        if (info.Kind != JsonTypeInfoKind.Object)
        {
            return;
        }
        info.Properties.Clear();
        foreach (FieldInfo field in Serializer.GetSerializedFields(info.Type))
        {
            if (!Serializer.RefersToObject(field.FieldType))
            {
                JsonPropertyInfo property = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
                property.Get = target => field.GetValue(target) ?? (field.FieldType == typeof(string) ? "" : null);
                property.Set = (target, value) => field.SetValue(target, value);
                info.Properties.Add(property);
            }
        }
    }

    public static string ToJson(object obj) => ToJson(obj, false);

    public static string ToJson(object obj, bool prettyPrint)
    {
        return obj is null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : compact);
    }

    public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

    public static object FromJson(string json, Type type)
    {
        if (string.IsNullOrEmpty(json))
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
        // Types derived from MonoBehaviour or ScriptableObject go straight to the deserializer in
        // this stub, unlike Unity's FromJson, which throws an ArgumentException for them.
        object result = JsonSerializer.Deserialize(json, type, compact);
        Serializer.FillNulls(result, 0);
        return result;
    }
}
