/*
 * Subclasses call NotifyOnChanged to raise OnChanged; with no subscribers, nothing happens.
 */
namespace WorldMachine
{
  public class Variable : StateMachineObject
  {
    public event System.Action OnChanged;

    protected void NotifyOnChanged()
    {
      if (OnChanged == null)
        return;
      OnChanged();
    }
  }
}
