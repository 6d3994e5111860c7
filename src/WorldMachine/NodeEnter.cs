/*
 * Entry point of a node in the state machine graph. Its parent is whichever NodeEnterBehaviour in
 * the owner contains it. By default it accepts a connection from any exit. After object collection
 * it deletes itself if no behaviour contains it.
 */
using System;

namespace WorldMachine
{
  public class NodeEnter : StateMachineObject, IObjectsRemovedHandler
  {
    public NodeEnterBehaviour Parent
    {
      get
      {
        return Owner.Find<NodeEnterBehaviour>(x => x.ContainsEnter(this));
      }
    }

    public virtual bool CanBeConnected(NodeExit obj, Type transitionType)
    {
      return true;
    }

    public bool CanBeConnected<T>(NodeExit exit) where T : Transition, new()
    {
      return CanBeConnected(exit, typeof (T));
    }

    public void OnObjectsCollected()
    {
      if (Parent != null)
        return;
      Delete();
    }

    /// <summary>
    /// Runs the same lookup as Parent.
    /// </summary>
    public NodeEnterBehaviour BehaviourOwner
    {
      get
      {
        return Owner.Find<NodeEnterBehaviour>(x => x.ContainsEnter(this));
      }
    }
  }
}
