/*
 * Variables group that accepts dialogue statement groups plus whatever the base accepts. It
 * rejects the exact VariablesGroup type.
 */
using System;
using WorldMachine;

namespace WorldMachineDialogueSystem
{
  [MenuLocation("Variables group")]
  public class DialogueSystemVariablesGroup : VariablesGroup
  {
    public override bool CanBeAdded(Type type)
    {
      return type != typeof (VariablesGroup) && (type == typeof (DialogueStatementsGroup) || base.CanBeAdded(type));
    }
  }
}
