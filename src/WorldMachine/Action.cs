/*
 * Base type for state machine actions. It adds no members beyond StateMachineObject and IAction.
 */
namespace WorldMachine
{
  public class Action : StateMachineObject, IAction 
  {
  }
}
