/*
 * Holds a character's id, set in the inspector, and its dialogue state machine, which code may
 * replace through the Dialogue setter.
 */
using UnityEngine;
using WorldMachineDialogueSystem;

public class NPC : MonoBehaviour
{
    [SerializeField]
    private string characterId;
    [SerializeField]
    private DialogueStateMachine dialogue;

    public string CharacterId
    {
        get
        {
            return characterId;
        }
    }

    public DialogueStateMachine Dialogue
    {
        get
        {
            return dialogue;
        }
        set
        {
            dialogue = value;
        }
    }
}
