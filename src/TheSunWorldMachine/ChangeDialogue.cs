/*
 * State machine action that, on entering, assigns a dialogue to an NPC identified by character id.
 * The id comes from the charactedId variable, or from the NPC on the state machine's owner object
 * when there is none. If a matching NPC is found in the scene, its dialogue is set at once.
 * Otherwise a helper waits for the next save and stores the dialogue as save data under the id.
 */
using System;
using UnityEngine;
using WorldMachine;
using WorldMachineDialogueSystem;

namespace TheSunWorldMachine
{
  [MenuLocation("Dialogue system/Change dialogue")]
  public class ChangeDialogue : WorldMachine.Action, IOnEnterHandler
  {
    [SerializeField]
    private StringVariable charactedId;
    [SerializeField]
    private DialogueStateMachine dialogue;

    public void OnEnter(Transition transition)
    {
      string id = charactedId != null ? charactedId.Value : null;

      if (charactedId != null)
        Debug.Log(charactedId.Value);

      // This branch also runs when the variable exists but holds null.
      if (id == null)
      {
        NPC component = Owner.StateMachineOwner.GameObject.GetComponent<NPC>();
        if (component == null)
        {
          Debug.LogError("Can't get NPC component of " + charactedId);
          return;
        }
        id = component.CharacterId;
      }
      // FindObjectsOfType returns only active objects, so an inactive NPC takes the save-data
      // path.
      NPC npc = Array.Find(FindObjectsOfType<NPC>(), x => x.CharacterId == id);
      if (npc == null)
      {
        DialogueChanger changer = new DialogueChanger();
        changer.dialogue = dialogue;
        changer.charactedId = id;
        EventManager.Instance.OnSaveGame += changer.Save;
      }
      else
        npc.Dialogue = dialogue;
    }

    /// <summary>
    /// Holds the dialogue and id for one save. Save unsubscribes itself after writing, so it runs
    /// only once.
    /// </summary>
    private class DialogueChanger
    {
      public DialogueStateMachine dialogue;
      public string charactedId;

      public void Save()
      {
        Debug.Log("Dialogue change saved for " + charactedId + ". The new dialogue is " + dialogue.DialogueID);
        PlayerSaveManager.AddSave(charactedId, new DialogueSaveData()
        {
          CurrentDialogue = dialogue
        }.Serialize());
        EventManager.Instance.OnSaveGame -= Save;
      }
    }
  }
}
