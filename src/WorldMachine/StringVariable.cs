/*
 * String variable for the state machine. Its setter stores a value and notifies listeners only
 * when the value actually changes.
 */
using UnityEngine;

namespace WorldMachine
{
  [SerializableStateMachineObject]
  [MenuLocation("Basic/String")]
  public class StringVariable : Variable
  {
    [SerializeField]
    [HideName]
    private string stringValue;

    public string Value
    {
      get
      {
        return stringValue;
      }
      set
      {
        // Strings compare by content, so assigning an equal string fires nothing.
        if (stringValue == value)
          return;
        stringValue = value;
        NotifyOnChanged();
      }
    }
  }
}
