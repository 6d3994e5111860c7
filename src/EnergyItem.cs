/*
 * An energy item that adds an energy value and an inventory slot to the usable item base, and
 * turns itself into named SQLite parameters for saving. The slot constructor runs the main one and
 * then sets currentSlot. Values and GetParameters use the same fourteen names, matched by name.
 */
using UnityEngine;
using Mono.Data.Sqlite;

public class EnergyItem : UsedItem
{
    public EnergyItem(string name, string description, float weight, float price, ItemSize iconSize, string iconPath, string pickUpPath, int count, float energy, WearTypes wearType, WearState wearState) :
        base(name, description, weight, price, iconSize, iconPath, pickUpPath, count, wearType, wearState)
    {
        Energy = energy;
    }

    public EnergyItem(string name, string description, float weight, float price, ItemSize iconSize, string iconPath, string pickUpPath, int count, float energy, WearTypes wearType, WearState wearState, int slot) :
        this(name, description, weight, price, iconSize, iconPath, pickUpPath, count, energy, wearType, wearState)
    {
        currentSlot = slot;
    }

    public float Energy
    {
        get;
        private set;
    }

    public override string Values
    {
        get
        {
            return "(@Id, @Name, @Description, @Weight, @Price, @IconColumn, @IconRow, @IconPath, @PickUpPath, @Count, @Energy, @WearType, @WearState, @CurrentSlot)";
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
            new SqliteParameter("@Energy", Energy),
            new SqliteParameter("@WearType", (int)WearType),
            new SqliteParameter("@WearState", (int)wearState),
            new SqliteParameter("@CurrentSlot", currentSlot)
        };
    }

    /// <summary>
    /// Only the clone has the new count. Taking 1 from a stack of 3 returns a clone of 1 and leaves
    /// this item at 3 until the caller changes it.
    /// </summary>
    public override StackableItem Copy(int count)
    {
        EnergyItem temp = (EnergyItem)MemberwiseClone();
        temp.m_count = count;
        return temp;
    }

    public override BaseItem Copy()
    {
        return (EnergyItem)MemberwiseClone();
    }
}
