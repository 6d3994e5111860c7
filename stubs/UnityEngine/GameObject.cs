// A stand-in for the Unity engine: a scene object holding a Transform and other components.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool inScene = true;
    internal bool active = true;

    public GameObject() : this("New Game Object")
    {
    }

    public GameObject(string name)
    {
        this.name = name;
        components.Add(new Transform { owner = this });
        EngineHost.scene.Add(this);
    }

    public GameObject(string name, params Type[] components) : this(name)
    {
        foreach (Type type in components)
        {
            AddComponent(type);
        }
    }

    public Transform transform => (Transform)components[0];

    public GameObject gameObject => this;

    public int layer { get; set; }

    public bool activeSelf => active;

    public bool activeInHierarchy => inScene && activeInTree;

    /// <summary>This object and all its parents are active, whether or not it is in the scene.</summary>
    internal bool activeInTree
    {
        get
        {
            for (Transform t = transform; t is not null; t = t.parentTransform)
            {
                if (!t.gameObject.active)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public void SetActive(bool value)
    {
        if (active != value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            EngineHost.OnActiveChanged(this, wasActive);
        }
    }

    public T AddComponent<T>() where T : Component
    {
        return (T)AddComponent(typeof(T));
    }

    public Component AddComponent(Type componentType)
    {
        foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
        {
            foreach (Type required in new[] { require.m_Type0, require.m_Type1 })
            {
                if (required is not null && !required.IsAbstract && GetComponent(required) is null)
                {
                    AddComponent(required);
                }
            }
        }
        if (typeof(Transform).IsAssignableFrom(componentType))
        {
            if (!componentType.IsInstanceOfType(transform))
            {
                ReplaceTransform((Transform)Activator.CreateInstance(componentType, true));
            }
            return transform;
        }
        Component component = (Component)Activator.CreateInstance(componentType, true);
        component.owner = this;
        Serializer.FillNulls(component, 0);
        components.Add(component);
        if (activeInHierarchy)
        {
            EngineHost.Awaken(component);
        }
        return component;
    }

    /// <summary>Puts a RectTransform (or another Transform type) in place of the current Transform.</summary>
    internal void ReplaceTransform(Transform replacement)
    {
        Transform old = transform;
        replacement.owner = this;
        replacement.localPosition = old.localPosition;
        replacement.localRotation = old.localRotation;
        replacement.parentTransform = old.parentTransform;
        if (old.parentTransform is not null)
        {
            List<Transform> siblings = old.parentTransform.children;
            siblings[siblings.IndexOf(old)] = replacement;
        }
        foreach (Transform child in old.children)
        {
            child.parentTransform = replacement;
            replacement.children.Add(child);
        }
        old.children.Clear();
        old.isDestroyed = true;
        components[0] = replacement;
    }

    public T GetComponent<T>()
    {
        foreach (Component c in components)
        {
            if (c is T found)
            {
                return found;
            }
        }
        return default;
    }

    public Component GetComponent(Type type)
    {
        foreach (Component c in components)
        {
            if (type.IsInstanceOfType(c))
            {
                return c;
            }
        }
        return null;
    }

    public T[] GetComponents<T>()
    {
        List<T> results = new List<T>();
        GetComponents(results);
        return results.ToArray();
    }

    public void GetComponents<T>(List<T> results)
    {
        results.Clear();
        foreach (Component c in components)
        {
            if (c is T found)
            {
                results.Add(found);
            }
        }
    }

    public T GetComponentInChildren<T>()
    {
        T[] found = GetComponentsInChildren<T>();
        return found.Length > 0 ? found[0] : default;
    }

    /// <summary>Self first, then the children depth-first; inactive objects are skipped.</summary>
    public T[] GetComponentsInChildren<T>()
    {
        List<T> results = new List<T>();
        if (activeInTree)
        {
            CollectInChildren(this, results);
        }
        return results.ToArray();
    }

    private static void CollectInChildren<T>(GameObject go, List<T> results)
    {
        if (!go.active)
        {
            return;
        }
        foreach (Component c in go.components)
        {
            if (c is T found)
            {
                results.Add(found);
            }
        }
        foreach (Transform child in go.transform.children)
        {
            CollectInChildren(child.gameObject, results);
        }
    }

    public void SendMessage(string methodName)
    {
        SendMessage(methodName, null);
    }

    /// <summary>Calls the named method (0 or 1 parameter) on every component that has one.</summary>
    public void SendMessage(string methodName, object value)
    {
        foreach (Component c in components.ToArray())
        {
            EngineHost.Call(c, methodName, value);
        }
    }
}
