using System;
using System.Collections.Generic;
using UnityEngine;

namespace WorldMachine
{
  /// <summary>
  /// Holds the objects of one graph. Objects are created and removed through it.
  /// </summary>
  public class StateMachine : ScriptableObject
  {
    [SerializeField]
    private List<StateMachineObject> objects = new List<StateMachineObject>();

    /// <summary>
    /// The component running this state machine.
    /// </summary>
    public StateMachineOwner StateMachineOwner { get; set; }

    public StateMachineObject CreateStateMachineObject(Type type)
    {
      if (type == null || !typeof (StateMachineObject).IsAssignableFrom(type) || type.IsAbstract)
      {
        Debug.LogError("Can't create state machine object of type " + type);
        return null;
      }
      StateMachineObject obj = (StateMachineObject) ScriptableObject.CreateInstance(type);
      obj.Owner = this;
      objects.Add(obj);
      return obj;
    }

    public T Find<T>(Predicate<T> match) where T : class
    {
      foreach (StateMachineObject obj in objects)
      {
        T item = obj as T;
        if (item != null && match(item))
          return item;
      }
      return null;
    }

    /// <summary>
    /// Takes the object out, destroys it, then lets every handler still held react. A handler may
    /// delete itself in turn; those already removed are skipped.
    /// </summary>
    public void RemoveStateMachineObject(StateMachineObject obj)
    {
      if (!objects.Remove(obj))
        return;
      UnityEngine.Object.DestroyImmediate(obj);
      foreach (StateMachineObject item in objects.ToArray())
      {
        IObjectsRemovedHandler handler = item as IObjectsRemovedHandler;
        if (handler != null && objects.Contains(item))
          handler.OnObjectsCollected();
      }
    }
  }
}
