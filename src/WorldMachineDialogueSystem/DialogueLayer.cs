/*
 * Actions layer that also accepts dialogue statement nodes, on top of what the base layer allows.
 */
using System;
using WorldMachine;

namespace WorldMachineDialogueSystem
{
  [MenuLocation("Dialogue layer")]
  public class DialogueLayer : ActionsLayer
  {
    public override bool CanBeAdded(Type type)
    {
      return base.CanBeAdded(type) || type == typeof (DialogueStatementNode);
    }
  }
}
