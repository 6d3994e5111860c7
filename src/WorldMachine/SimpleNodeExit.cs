using System;
using System.Collections.Generic;
using UnityEngine;

namespace WorldMachine
{
  /// <summary>
  /// An exit keeping its transitions in a list. The first one is taken.
  /// </summary>
  public class SimpleNodeExit : NodeExit
  {
    [SerializeField]
    private List<Transition> transitions = new List<Transition>();

    public override Transition GetSatisfiedTransition()
    {
      return transitions.Count > 0 ? transitions[0] : null;
    }

    protected override Transition DoConnect(NodeEnter enter, Type transitionType)
    {
      Transition transition = CreateTransition(transitionType);
      if (transition == null)
        return null;
      transitions.Add(transition);
      return transition;
    }

    public override bool HasTransition(Transition transition)
    {
      return transitions.Contains(transition);
    }

    public override int TransitionsCount
    {
      get
      {
        return transitions.Count;
      }
    }

    public override Transition GetTransition(int index)
    {
      return transitions[index];
    }

    /// <summary>
    /// Drops the transitions that were deleted.
    /// </summary>
    public override void OnObjectsCollected()
    {
      transitions.RemoveAll(x => x == null);
    }
  }
}
