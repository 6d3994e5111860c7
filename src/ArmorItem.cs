/*
 * Stores an armour piece as a database row. The constructor fixes the count at 1 and guarantees a
 * feature list. GetParameters fills the placeholders named in Values, in the same order, and Copy
 * gives a shallow clone.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;

/// <summary>
/// Armour worn in the armour frame. A SlotsCount feature unlocks that many special-item frames.
/// </summary>
public class ArmorItem : BaseItem
{
    public ArmorItem(string name, string description, float weight, float price, ItemSize iconSize, string iconPath, string pickUpPath, List<ArmorFeature> features, WearTypes wearType, WearState wearState) :
        base(name, description, weight, price, iconSize, iconPath, pickUpPath, wearType, wearState)
    {
        m_count = 1;
        // A null list becomes empty, so callers can iterate Features without a check.
        Features = features ?? new List<ArmorFeature>();
    }

    public List<ArmorFeature> Features
    {
        get;
        private set;
    }

    public override string Values
    {
        get
        {
            // Each placeholder here must have a same-named parameter in GetParameters.
            return "(@Id, @Name, @Description, @Weight, @Price, @IconColumn, @IconRow, @IconPath, @PickUpPath, @Count, @WearType, @WearState)";
        }
    }

    public override SqliteParameter[] GetParameters()
    {
        // The icon size is split into column and row, and both enums are stored as ints. Features
        // are not part of the row.
        return new SqliteParameter[]
        {
            new SqliteParameter("@Id", null),
            new SqliteParameter("@Name", Name),
            new SqliteParameter("@Description", Description),
            new SqliteParameter("@Weight", Weight),
            new SqliteParameter("@Price", Price),
            new SqliteParameter("@IconColumn", IconSize.column),
            new SqliteParameter("@IconRow", IconSize.row),
            new SqliteParameter("@IconPath", IconPath),
            new SqliteParameter("@PickUpPath", PickUpPath),
            new SqliteParameter("@Count", m_count),
            new SqliteParameter("@WearType", (int)WearType),
            new SqliteParameter("@WearState", (int)wearState)
        };
    }

    public override BaseItem Copy()
    {
        // MemberwiseClone makes the copy share the same Features list as the original.
        return (ArmorItem)MemberwiseClone();
    }
}
