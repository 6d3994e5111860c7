/*
 * A layer whose CanBeAdded admits only types assignable to IAction.
 */
using System;

namespace WorldMachine
{
  public class ActionsLayer : StateMachineObject
  {
    public virtual bool CanBeAdded(Type type)
    {
      return typeof (IAction).IsAssignableFrom(type);
    }
  }
}
