/// <summary>
/// A part of a worn special item set up from the holder's item.
/// </summary>
public interface IInitializableSpecialItem
{
    void Init(SpecialItemHolder holder);
}
