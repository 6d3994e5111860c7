/*
 * Its single method, OnEnter, is called with a Transition.
 */
namespace WorldMachine
{
  public interface IOnEnterHandler
  {
    void OnEnter(Transition transition);
  }
}
