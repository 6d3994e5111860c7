using System;
using UnityEngine;

namespace WorldMachineDialogueSystem
{
  /// <summary>
  /// The saved dialogue of a character. Only the dialogue's id is written.
  /// </summary>
  [Serializable]
  public class DialogueSaveData
  {
    [SerializeField]
    private string dialogueID;
    private DialogueStateMachine currentDialogue;

    public DialogueStateMachine CurrentDialogue
    {
      get
      {
        return currentDialogue;
      }
      set
      {
        currentDialogue = value;
        dialogueID = value != null ? value.DialogueID : null;
      }
    }

    public string Serialize()
    {
      return JsonUtility.ToJson(this);
    }
  }
}
