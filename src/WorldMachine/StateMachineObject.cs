using UnityEngine;

namespace WorldMachine
{
  /// <summary>
  /// Any object of a state machine graph. It belongs to the state machine that created it.
  /// </summary>
  public class StateMachineObject : ScriptableObject
  {
    [SerializeField]
    private StateMachine owner;

    public StateMachine Owner
    {
      get
      {
        return owner;
      }
      internal set
      {
        owner = value;
      }
    }

    /// <summary>
    /// Asks the owner to remove and destroy this object.
    /// </summary>
    public void Delete()
    {
      if (owner == null)
        return;
      owner.RemoveStateMachineObject(this);
    }
  }
}
