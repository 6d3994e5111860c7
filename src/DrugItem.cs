/*
 * A drug item that adds a heal-power string and an inventory slot to the usable item base, and
 * turns itself into named SQLite parameters for saving. The slot constructor calls the main
 * constructor first and then assigns currentSlot. Values and GetParameters list the same fourteen
 * placeholder names.
 */
using UnityEngine;
using Mono.Data.Sqlite;

public class DrugItem : UsedItem
{
    public DrugItem(string name, string description, float weight, float price, ItemSize iconSize, string iconPath, string pickUpPath, int count, string healpower, WearTypes wearType, WearState wearState) :
        base(name, description, weight, price, iconSize, iconPath, pickUpPath, count, wearType, wearState)
    {
        // Heal power is kept as a string and is not parsed here.
        HealPower = healpower;
    }

    public DrugItem(string name, string description, float weight, float price, ItemSize iconSize, string iconPath, string pickUpPath, int count, string healpower, WearTypes wearType, WearState wearState, int slot) :
        this(name, description, weight, price, iconSize, iconPath, pickUpPath, count, healpower, wearType, wearState)
    {
        currentSlot = slot;
    }

    public string HealPower
    {
        get;
        private set;
    }

    public override string Values
    {
        get
        {
            return "(@Id, @Name, @Description, @Weight, @Price, @IconColumn, @IconRow, @IconPath, @PickUpPath, @Count, @HealPower, @WearType, @WearState, @CurrentSlot)";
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
            new SqliteParameter("@HealPower", HealPower),
            new SqliteParameter("@WearType", (int)WearType),
            new SqliteParameter("@WearState", (int)wearState),
            new SqliteParameter("@CurrentSlot", currentSlot)
        };
    }

    /// <summary>
    /// The clone takes the given count, while this stack keeps its own. Both share the same
    /// heal-power string.
    /// </summary>
    public override StackableItem Copy(int count)
    {
        DrugItem temp = (DrugItem)MemberwiseClone();
        temp.m_count = count;
        return temp;
    }

    /// <summary>
    /// The clone has the same count and slot as this item.
    /// </summary>
    public override BaseItem Copy()
    {
        return (DrugItem)MemberwiseClone();
    }
}
