// A stand-in for the Unity engine: the base of every engine object, with Destroy, Instantiate and Find.
using System.Collections.Generic;

namespace UnityEngine;

public class Object
{
    private string objectName = "";
    internal bool isDestroyed;

    public virtual string name
    {
        get { return objectName; }
        set { objectName = value; }
    }

    public static void Destroy(Object obj)
    {
        Destroy(obj, 0f);
    }

    public static void Destroy(Object obj, float t)
    {
        if (obj is not null)
        {
            EngineHost.ScheduleDestroy(obj, t);
        }
    }

    public static void DestroyImmediate(Object obj)
    {
        if (obj is not null)
        {
            EngineHost.DestroyNow(obj);
        }
    }

    /// <summary>
    /// Does nothing in this stub, unlike Unity, which keeps the object alive across scene loads.
    /// </summary>
    public static void DontDestroyOnLoad(Object target)
    {
    }

    public static Object Instantiate(Object original)
    {
        return Serializer.Clone(original, null);
    }

    public static Object Instantiate(Object original, Transform parent)
    {
        return Serializer.Clone(original, parent);
    }

    public static T Instantiate<T>(T original) where T : Object
    {
        return (T)Serializer.Clone(original, null);
    }

    public static T Instantiate<T>(T original, Transform parent) where T : Object
    {
        return (T)Serializer.Clone(original, parent);
    }

    /// <summary>The first component of type T on an active object of the scene, or null.</summary>
    public static T FindObjectOfType<T>() where T : Object
    {
        T[] found = FindObjectsOfType<T>();
        return found.Length > 0 ? found[0] : null;
    }

    public static T[] FindObjectsOfType<T>() where T : Object
    {
        List<T> results = new List<T>();
        foreach (GameObject go in EngineHost.scene)
        {
            if (go.activeInHierarchy)
            {
                foreach (Component c in go.components)
                {
                    if (c is T found)
                    {
                        results.Add(found);
                    }
                }
            }
        }
        return results.ToArray();
    }

    internal Object ShallowCopy()
    {
        Object copy = (Object)MemberwiseClone();
        copy.isDestroyed = false;
        return copy;
    }

    public static bool operator ==(Object a, Object b)
    {
        bool aNull = a is null || a.isDestroyed;
        bool bNull = b is null || b.isDestroyed;
        if (aNull || bNull)
        {
            return aNull && bNull;
        }
        return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b)
    {
        return !(a == b);
    }

    public static implicit operator bool(Object obj)
    {
        return obj is not null && !obj.isDestroyed;
    }

    public override bool Equals(object other)
    {
        return ReferenceEquals(this, other) || (other is null && isDestroyed);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    /// <summary>
    /// Gives the bare name in this stub, unlike Unity, which appends the type, as in "Cube
    /// (UnityEngine.GameObject)".
    /// </summary>
    public override string ToString()
    {
        return name;
    }
}
