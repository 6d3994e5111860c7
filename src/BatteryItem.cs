/*
 * A battery item that adds a capacity value and an inventory slot to the usable item base, and
 * turns itself into named SQLite parameters for saving. The slot constructor chains to the main
 * one and then sets currentSlot. Values and GetParameters share the same fourteen names. The Copy
 * overloads return shallow clones.
 */
using UnityEngine;
using Mono.Data.Sqlite;

public class BatteryItem : UsedItem
{
    public BatteryItem(string name, string description, float weight, float price, ItemSize iconSize, string iconPath, string pickUpPath, int count, float capacity, WearTypes wearType, WearState wearState) :
        base(name, description, weight, price, iconSize, iconPath, pickUpPath, count, wearType, wearState)
    {
        Capacity = capacity;
    }

    public BatteryItem(string name, string description, float weight, float price, ItemSize iconSize, string iconPath, string pickUpPath, int count, float capacity, WearTypes wearType, WearState wearState, int slot) :
        this(name, description, weight, price, iconSize, iconPath, pickUpPath, count, capacity, wearType, wearState)
    {
        currentSlot = slot;
    }

    public float Capacity
    {
        get;
        private set;
    }
    public override string Values
    {
        get
        {
            return "(@Id, @Name, @Description, @Weight, @Price, @IconColumn, @IconRow, @IconPath, @PickUpPath, @Count, @Capacity, @WearType, @WearState, @CurrentSlot)";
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
            new SqliteParameter("@Capacity", Capacity),
            new SqliteParameter("@WearType", (int)WearType),
            new SqliteParameter("@WearState", (int)wearState),
            new SqliteParameter("@CurrentSlot", currentSlot)
        };
    }

    /// <summary>
    /// Only the clone's count changes. For example, splitting 2 from a stack of 5 leaves this item
    /// at 5 until the caller adjusts it.
    /// </summary>
    public override StackableItem Copy(int count)
    {
        BatteryItem temp = (BatteryItem)MemberwiseClone();
        temp.m_count = count;
        return temp;
    }

    /// <summary>
    /// The clone has the same count, capacity and slot as this item.
    /// </summary>
    public override BaseItem Copy()
    {
        return (BatteryItem)MemberwiseClone();
    }
}
