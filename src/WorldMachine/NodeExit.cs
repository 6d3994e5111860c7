/*
 * Abstract node exit that links to NodeEnter targets through Transition objects. Connect checks
 * CanBeConnected, then lets the subclass create and store a transition in DoConnect. It then
 * writes the enter into the transition's target field by reflection, because Transition exposes
 * Target only for reading. Subclasses decide how transitions are stored, counted and looked up,
 * and which one is satisfied.
 */
using System;

namespace WorldMachine
{
  public abstract class NodeExit : StateMachineObject, IObjectsRemovedHandler
  {
    protected NodeExit()
    {
    }

    public NodeExitBehaviour Parent
    {
      get
      {
        return Owner.Find<NodeExitBehaviour>(x => x.ContainsExit(this));
      }
    }

    public abstract Transition GetSatisfiedTransition();

    public virtual bool CanBeConnected(NodeEnter enter, Type transitionType)
    {
      return IsTransitionTypeAllowed(transitionType);
    }

    public bool CanBeConnected<T>(NodeEnter enter) where T : Transition, new()
    {
      return CanBeConnected(enter, typeof (T));
    }

    public virtual bool IsTransitionTypeAllowed(Type transitionType)
    {
      // Accepts Transition itself or any subclass of it; unrelated types fail. Overrides can
      // narrow this.
      return transitionType == typeof (Transition) || transitionType.IsSubclassOf(typeof (Transition));
    }

    public bool IsTransitionTypeAllowed<T>() where T : Transition, new()
    {
      return IsTransitionTypeAllowed(typeof (T));
    }

    public void Connect<T>(NodeEnter enter) where T : Transition, new()
    {
      Connect(enter, typeof (T));
    }

    public void Connect(NodeEnter enter, Type transitionType)
    {
      if (!CanBeConnected(enter, transitionType))
      {
        UnityEngine.Debug.Log("Can't be connected");
      }
      else
      {
        Transition transition = DoConnect(enter, transitionType);
        // A null result from DoConnect leaves nothing to target.
        if (transition == null)
          return;
        SetTrasitionTarget(enter, transition);
      }
    }

    protected void SetTrasitionTarget(NodeEnter target, Transition transition)
    {
      // The field is looked up by the name "target" across the type hierarchy, so renaming
      // Transition's field breaks every connection.
      ReflectionHelper.GetFieldInfoFullHierarchy("target", typeof (Transition)).SetValue(transition, target);
    }

    protected abstract Transition DoConnect(NodeEnter enter, Type transitionType);

    protected virtual Transition CreateTransition(Type type)
    {
      // Created through Owner from the requested type. The cast yields null if the object is not a
      // Transition.
      return Owner.CreateStateMachineObject(type) as Transition;
    }

    public abstract bool HasTransition(Transition transition);

    public abstract int TransitionsCount { get; }

    public abstract Transition GetTransition(int index);

    public abstract void OnObjectsCollected();
  }
}
