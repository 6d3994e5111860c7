using WorldMachine;

namespace WorldMachineDialogueSystem
{
  /// <summary>
  /// A statement of a dialogue; the dialogue layer accepts it beside the actions.
  /// </summary>
  public class DialogueStatementNode : StateMachineObject
  {
  }
}
