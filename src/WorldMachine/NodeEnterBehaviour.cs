using System.Collections.Generic;
using UnityEngine;

namespace WorldMachine
{
  /// <summary>
  /// The enters of a node.
  /// </summary>
  public class NodeEnterBehaviour : StateMachineObject
  {
    [SerializeField]
    protected List<NodeEnter> enters = new List<NodeEnter>();

    public bool ContainsEnter(NodeEnter enter)
    {
      return enters.Contains(enter);
    }
  }
}
