/*
 * A usable anti-radiation item that carries a strength value and an inventory slot, and turns
 * itself into named SQLite parameters for saving. The slot constructor first runs the main
 * constructor and then sets currentSlot. Values and GetParameters both use the same fourteen
 * names, and the two Copy overloads return shallow clones.
 */
using UnityEngine;
using Mono.Data.Sqlite;

public class AntiradinItem : UsedItem
{
    public AntiradinItem(string name, string description, float weight, float price, ItemSize iconSize, string iconPath, string pickUpPath, int count, float antiRadin, WearTypes wearType, WearState wearState) :
        base(name, description, weight, price, iconSize, iconPath, pickUpPath, count, wearType, wearState)
    {
        AntiRadiation = antiRadin;
    }

    public AntiradinItem(string name, string description, float weight, float price, ItemSize iconSize, string iconPath, string pickUpPath, int count, float antiRadin, WearTypes wearType, WearState wearState, int slot) :
    this(name, description, weight, price, iconSize, iconPath, pickUpPath, count, antiRadin, wearType, wearState)
    {
        currentSlot = slot;
    }

    public float AntiRadiation
    {
        get;
        private set;
    }
    public string TableName
    {
        get
        {
            return "SavedAntiradinItem";
        }
    }
    public override string Values
    {
        get
        {
            return "(@Id, @Name, @Description, @Weight, @Price, @IconColumn, @IconRow, @IconPath, @PickUpPath, @Count, @Antiradin, @WearType, @WearState, @CurrentSlot)";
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
            new SqliteParameter("@Antiradin", AntiRadiation),
            new SqliteParameter("@WearType", (int)WearType),
            new SqliteParameter("@WearState", (int)wearState),
            new SqliteParameter("@CurrentSlot", currentSlot)
        };
    }

    /// <summary>
    /// The clone gets the requested count and keeps this item's slot. This stack's own count is
    /// left as it is.
    /// </summary>
    public override StackableItem Copy(int count)
    {
        AntiradinItem temp = (AntiradinItem)MemberwiseClone();
        temp.m_count = count;
        return temp;
    }

    /// <summary>
    /// The clone keeps the same count, strength and slot as this item.
    /// </summary>
    public override BaseItem Copy()
    {
        return (AntiradinItem)MemberwiseClone();
    }
}
