/// <summary>
/// A part of a worn special item's canvas told when the item is created.
/// </summary>
public interface IOnSpecialItemCreateHandler
{
    void OnItemCreated(SpecialItemHolder holder);
}
