using WorldMachine;

namespace WorldMachineDialogueSystem
{
  /// <summary>
  /// A group of statements; the dialogue variables group accepts it beside the variables.
  /// </summary>
  public class DialogueStatementsGroup : StateMachineObject
  {
  }
}
