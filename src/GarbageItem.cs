/*
 * A stackable junk item with no extra data. It saves only the common fields and has no inventory
 * slot, so Values and GetParameters name twelve placeholders. Its Copy overloads return shallow
 * clones.
 */
using UnityEngine;
using Mono.Data.Sqlite;

public class GarbageItem : StackableItem
{
    public GarbageItem(string name, string description, float weight, float price, ItemSize iconSize, string iconPath, string pickUpPath, int count, WearTypes wearType, WearState wearState) :
        base(name, description, weight, price, iconSize, iconPath, pickUpPath, count, wearType, wearState)
    {
    }

    public override string Values
    {
        get
        {
            return "(@Id, @Name, @Description, @Weight, @Price, @IconColumn, @IconRow, @IconPath, @PickUpPath, @Count, @WearType, @WearState)";
        }
    }

    public override SqliteParameter[] GetParameters()
    {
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

    /// <summary>
    /// The clone gets the given count and this stack keeps its own. For example, Copy(4) on a stack
    /// of 9 leaves 9 here.
    /// </summary>
    public override StackableItem Copy(int count)
    {
        GarbageItem temp = (GarbageItem)MemberwiseClone();
        temp.m_count = count;
        return temp;
    }

    public override BaseItem Copy()
    {
        return (GarbageItem)MemberwiseClone();
    }
}
