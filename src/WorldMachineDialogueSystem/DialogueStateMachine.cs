/*
 * A state machine that carries a serialized dialogue id; DialogueSaveData stores only that id.
 */
using UnityEngine;
using WorldMachine;

namespace WorldMachineDialogueSystem
{
  public class DialogueStateMachine : StateMachine
  {
    [SerializeField]
    private string dialogueID;

    public string DialogueID
    {
      get
      {
        return dialogueID;
      }
    }
  }
}
