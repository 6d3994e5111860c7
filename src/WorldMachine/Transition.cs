/*
 * Graph edge pointing to a NodeEnter target. Its exit is found by asking each NodeExit whether it
 * holds this transition. After collection, a transition with no target deletes itself.
 */
using UnityEngine;

namespace WorldMachine
{
  public class Transition : StateMachineObject, IObjectsRemovedHandler
  {
    [SerializeField]
    private NodeEnter target;

    public NodeEnter Target
    {
      get
      {
        return target;
      }
    }

    public NodeExit Exit
    {
      get
      {
        return Owner.Find<NodeExit>(x => x.HasTransition(this));
      }
    }

    public void OnObjectsCollected()
    {
      if (target != null)
        return;
      Delete();
    }
  }
}
