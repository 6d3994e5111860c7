using UnityEngine;

namespace WorldMachine
{
  /// <summary>
  /// The component running a state machine.
  /// </summary>
  public class StateMachineOwner : MonoBehaviour
  {
    [SerializeField]
    private StateMachine stateMachine;

    public GameObject GameObject
    {
      get
      {
        return gameObject;
      }
    }

    private void Awake()
    {
      stateMachine.StateMachineOwner = this;
    }
  }
}
