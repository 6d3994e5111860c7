namespace WorldMachine
{
  /// <summary>
  /// Told by the state machine after one of its objects was removed.
  /// </summary>
  public interface IObjectsRemovedHandler
  {
    void OnObjectsCollected();
  }
}
