/*
 * Tests state machine objects built inside one StateMachine asset. It covers an exit's transition
 * to a node enter and what deleting the node removes, change notification of string variables, and
 * which object types dialogue layers and variable groups accept. It also checks how ChangeDialogue
 * hands a dialogue to an NPC. Private fields are set directly through EngineHost.SetField.
 * ChangeDialogue finds NPCs by characterId, or uses the owner's NPC when no id variable is set.
 */
using System.Collections.Generic;
using TheSunWorldMachine;
using UnityEngine;
using WorldMachine;
using WorldMachineDialogueSystem;
using Xunit;

public class StateMachineTests : SceneTest
{
    readonly StateMachine machine = ScriptableObject.CreateInstance<StateMachine>();

    /// <summary>
    /// Creates each object through the machine, so machine.Find can later return it.
    /// </summary>
    T Create<T>() where T : StateMachineObject
    {
        return (T)machine.CreateStateMachineObject(typeof(T));
    }

    [Fact]
    public void AnExitConnectsToAnEnterAndOrphansDeleteThemselves()
    {
        NodeEnterBehaviour node = Create<NodeEnterBehaviour>();
        NodeEnter enter = Create<NodeEnter>();
        EngineHost.SetField(node, "enters", new List<NodeEnter> { enter });
        NodeExitBehaviour from = Create<NodeExitBehaviour>();
        SimpleNodeExit exit = Create<SimpleNodeExit>();
        EngineHost.SetField(from, "exits", new List<NodeExit> { exit });

        // The generic call adds one Transition. Passing NodeEnter as the transition type is
        // expected to log "Can't be connected" and leave the count at 1.
        exit.Connect<Transition>(enter);
        exit.Connect(enter, typeof(NodeEnter));
        Assert.Contains("Can't be connected", logs);
        Assert.Equal(1, exit.TransitionsCount);
        Transition transition = exit.GetSatisfiedTransition();
        Assert.Same(transition, machine.Find<Transition>(x => true));
        Assert.Same(enter, transition.Target);
        Assert.Same(exit, transition.Exit);
        Assert.Same(node, enter.Parent);
        Assert.Same(node, enter.BehaviourOwner);
        Assert.Same(from, exit.Parent);

        // Deleting the node removes its enter and the transition aimed at that enter, while the
        // exit and its parent remain.
        node.Delete();
        Assert.True(enter == null);
        Assert.True(transition == null);
        Assert.Equal(0, exit.TransitionsCount);
        Assert.Null(machine.Find<NodeEnter>(x => true));
        Assert.Same(exit, machine.Find<NodeExit>(x => true));
    }

    [Fact]
    public void VariablesNotifyOnChangesAndLayersKeepTheirAddRules()
    {
        StringVariable variable = Create<StringVariable>();
        int changes = 0;
        variable.OnChanged += () => changes++;
        // Only real changes notify: setting a twice counts once, then b counts again, giving 2.
        variable.Value = "a";
        variable.Value = "a";
        variable.Value = "b";
        Assert.Equal(2, changes);

        DialogueLayer layer = ScriptableObject.CreateInstance<DialogueLayer>();
        Assert.True(layer.CanBeAdded(typeof(ChangeDialogue)));
        Assert.True(layer.CanBeAdded(typeof(DialogueStatementNode)));
        // A dialogue layer accepts dialogue nodes but not variables, while the dialogue variables
        // group below takes variables and statement groups but neither nested VariablesGroups nor
        // dialogue nodes.
        Assert.False(layer.CanBeAdded(typeof(StringVariable)));

        DialogueSystemVariablesGroup group = ScriptableObject.CreateInstance<DialogueSystemVariablesGroup>();
        Assert.False(group.CanBeAdded(typeof(VariablesGroup)));
        Assert.True(group.CanBeAdded(typeof(DialogueStatementsGroup)));
        Assert.True(group.CanBeAdded(typeof(StringVariable)));
        Assert.False(group.CanBeAdded(typeof(ChangeDialogue)));
        Assert.True(ScriptableObject.CreateInstance<VariablesGroup>().CanBeAdded(typeof(VariablesGroup)));
    }

    [Fact]
    public void ChangeDialogueGivesTheDialogueNowOrOnTheNextSave()
    {
        StateMachineOwner owner = Make<StateMachineOwner>("Trader", null, "stateMachine", machine);
        DialogueStateMachine dialogue = ScriptableObject.CreateInstance<DialogueStateMachine>();
        EngineHost.SetField(dialogue, "dialogueID", "trade");
        ChangeDialogue change = Create<ChangeDialogue>();
        EngineHost.SetField(change, "dialogue", dialogue);
        StringVariable id = Create<StringVariable>();
        EngineHost.SetField(change, "charactedId", id);
        NPC sid = new GameObject("Sid").AddComponent<NPC>();
        EngineHost.SetField(sid, "characterId", "sid");

        // With an NPC whose characterId matches, the dialogue is assigned at once.
        id.Value = "sid";
        change.OnEnter(null);
        Assert.Same(dialogue, sid.Dialogue);

        // No NPC has the id wolf, so nothing is stored until the next save, which writes the
        // pending dialogue under the key wolf. A later save leaves the value written afterwards in
        // place.
        id.Value = "wolf";
        change.OnEnter(null);
        Assert.False(PlayerSaveManager.HasKey("wolf"));
        EventManager.Instance.OnSaveGame?.Invoke();
        Assert.Contains("trade", PlayerSaveManager.LoadSave<string>("wolf"));
        PlayerSaveManager.AddSave("wolf", "kept");
        EventManager.Instance.OnSaveGame?.Invoke();
        Assert.Equal("kept", PlayerSaveManager.LoadSave<string>("wolf"));

        // With no id variable, OnEnter logs one error while the owner has no NPC. Once an NPC is
        // added to the owner object, it gives the dialogue to that NPC.
        EngineHost.SetField(change, "charactedId", null);
        change.OnEnter(null);
        Assert.Single(errors);
        NPC trader = owner.gameObject.AddComponent<NPC>();
        EngineHost.SetField(trader, "characterId", "trader");
        change.OnEnter(null);
        Assert.Same(dialogue, trader.Dialogue);
    }
}
