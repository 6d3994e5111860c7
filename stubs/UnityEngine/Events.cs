// A stand-in for the Unity engine: UnityEvent and UnityAction (runtime listeners only).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();

public delegate void UnityAction<T0>(T0 arg0);

public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

[Serializable]
public abstract class UnityEventBase
{
    [NonSerialized]
    private List<Delegate> calls;

    private List<Delegate> Calls => calls ??= new List<Delegate>();

    internal void AddCall(Delegate call)
    {
        Calls.Add(call);
    }

    internal void RemoveCall(Delegate call)
    {
        Calls.RemoveAll(c => c.Equals(call));
    }

    /// <summary>A copy, so that a listener may remove itself while the event runs.</summary>
    internal Delegate[] Snapshot()
    {
        return Calls.ToArray();
    }
}

[Serializable]
public class UnityEvent : UnityEventBase
{
    public void AddListener(UnityAction call) => AddCall(call);

    public void RemoveListener(UnityAction call) => RemoveCall(call);

    public void Invoke()
    {
        foreach (Delegate call in Snapshot())
        {
            ((UnityAction)call)();
        }
    }
}

[Serializable]
public abstract class UnityEvent<T0> : UnityEventBase
{
    public void AddListener(UnityAction<T0> call) => AddCall(call);

    public void RemoveListener(UnityAction<T0> call) => RemoveCall(call);

    public void Invoke(T0 arg0)
    {
        foreach (Delegate call in Snapshot())
        {
            ((UnityAction<T0>)call)(arg0);
        }
    }
}

[Serializable]
public abstract class UnityEvent<T0, T1> : UnityEventBase
{
    public void AddListener(UnityAction<T0, T1> call) => AddCall(call);

    public void RemoveListener(UnityAction<T0, T1> call) => RemoveCall(call);

    public void Invoke(T0 arg0, T1 arg1)
    {
        foreach (Delegate call in Snapshot())
        {
            ((UnityAction<T0, T1>)call)(arg0, arg1);
        }
    }
}
