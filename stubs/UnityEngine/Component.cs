// A stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (with coroutines).
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Component : Object
{
    internal GameObject owner;

    public GameObject gameObject => owner;

    public Transform transform => owner.transform;

    public override string name
    {
        // With no owner this stub falls back to the object's own name; a Unity component always
        // has a GameObject.
        get { return owner is null ? base.name : owner.name; }
        set { owner.name = value; }
    }

    public T GetComponent<T>() => owner.GetComponent<T>();

    public Component GetComponent(System.Type type) => owner.GetComponent(type);

    public T[] GetComponents<T>() => owner.GetComponents<T>();

    public void GetComponents<T>(List<T> results) => owner.GetComponents(results);

    public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();

    public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();

    public void SendMessage(string methodName) => owner.SendMessage(methodName);

    public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);
}

public class Behaviour : Component
{
    internal bool enabledFlag = true;

    public bool enabled
    {
        get
        {
            return enabledFlag;
        }
        set
        {
            if (enabledFlag == value)
            {
                return;
            }
            enabledFlag = value;
            if (this is MonoBehaviour behaviour && behaviour.awoken && owner is not null && owner.activeInHierarchy)
            {
                if (value)
                {
                    EngineHost.Enable(behaviour);
                }
                else
                {
                    EngineHost.Disable(behaviour);
                }
            }
        }
    }

    public bool isActiveAndEnabled => enabledFlag && owner is not null && owner.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken;
    internal bool started;
    internal bool enableNotified;

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        return EngineHost.StartCoroutine(this, routine, null);
    }

    /// <summary>Starts the instance method of that name (any visibility) that returns IEnumerator.</summary>
    public Coroutine StartCoroutine(string methodName)
    {
        MethodInfo method = EngineHost.FindMethod(GetType(), methodName);
        if (method is null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
        {
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }
        object[] args = method.GetParameters().Length == 0 ? null : new object[] { null };
        return EngineHost.StartCoroutine(this, (IEnumerator)method.Invoke(this, args), methodName);
    }

    public void StopCoroutine(string methodName)
    {
        EngineHost.StopCoroutines(this, c => c.methodName == methodName);
    }

    public void StopCoroutine(IEnumerator routine)
    {
        EngineHost.StopCoroutines(this, c => ReferenceEquals(c.routine, routine));
    }
}
