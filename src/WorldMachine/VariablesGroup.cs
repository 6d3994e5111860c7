using System;

namespace WorldMachine
{
  public class VariablesGroup : StateMachineObject
  {
    /// <summary>
    /// Variables and variable groups, so groups nest.
    /// </summary>
    public virtual bool CanBeAdded(Type type)
    {
      return typeof (Variable).IsAssignableFrom(type) || typeof (VariablesGroup).IsAssignableFrom(type);
    }
  }
}
