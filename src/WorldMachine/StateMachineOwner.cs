using UnityEngine;

namespace WorldMachine
{
  /// <summary>
  /// The component running a state machine.
  /// </summary>
  public class StateMachineOwner : MonoBehaviour
  {
    public GameObject GameObject
    {
      get
      {
        return gameObject;
      }
    }
  }
}
