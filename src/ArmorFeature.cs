/// <summary>
/// One feature of an armour; Power is its amount, such as the number of unlocked slots.
/// </summary>
public class ArmorFeature
{
    public enum TYPE
    {
        SlotsCount
    }

    public TYPE Type;
    public int Power;
}
