using System.Collections.Generic;
using UnityEngine;

namespace WorldMachine
{
  /// <summary>
  /// The exits of a node.
  /// </summary>
  public class NodeExitBehaviour : StateMachineObject
  {
    [SerializeField]
    protected List<NodeExit> exits = new List<NodeExit>();

    public bool ContainsExit(NodeExit exit)
    {
      return exits.Contains(exit);
    }
  }
}
