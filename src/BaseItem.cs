/*
 * Holds the fields every item kind shares and derives its totals from Count. Subclasses supply the
 * saved row through Values and GetParameters, and supply cloning through Copy.
 */
using Mono.Data.Sqlite;

/// <summary>
/// Common data of every item kind. Values and GetParameters give the item's saved row.
/// </summary>
public abstract class BaseItem
{
    /// <summary>
    /// IconsHolder.Add and Equpment.AddItem rewrite this state when an icon moves.
    /// </summary>
    public WearState wearState;

    /// <summary>
    /// This backs Count; subclass constructors set it directly.
    /// </summary>
    protected int m_count;

    public BaseItem(string name, string description, float weight, float price, ItemSize iconSize, string iconPath, string pickUpPath, WearTypes wearType, WearState wearState)
    {
        Name = name;
        Description = description;
        Weight = weight;
        Price = price;
        IconSize = iconSize;
        IconPath = iconPath;
        PickUpPath = pickUpPath;
        WearType = wearType;
        this.wearState = wearState;
    }

    public string Name { get; private set; }
    public string Description { get; private set; }
    public float Weight { get; private set; }
    public float Price { get; private set; }
    public ItemSize IconSize { get; private set; }
    public string IconPath { get; private set; }
    public string PickUpPath { get; private set; }
    public WearTypes WearType { get; private set; }

    public bool IsQuestItem { get; protected set; }

    public virtual int Count
    {
        get
        {
            return m_count;
        }
        set
        {
            m_count = value;
        }
    }

    public virtual float TotalWeight
    {
        get
        {
            // With a weight of 0.5 and a count of 4, this gives 2.
            return Weight * Count;
        }
    }

    public virtual float TotalPrice
    {
        get
        {
            return Price * Count;
        }
    }

    public abstract string Values { get; }

    public abstract SqliteParameter[] GetParameters();

    public abstract BaseItem Copy();

    public override string ToString()
    {
        return string.Format("Name: {0}, Weight: {1}, Price: {2}, Count: {3}, ", Name, Weight, Price, Count);
    }
}
