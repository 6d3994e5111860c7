/*
 * Adds a consumption step to stackable items: each use lowers the count by one, then notifies
 * OnUseItem; it also keeps a slot index that defaults to -1.
 */
using System;

public abstract class UsedItem : StackableItem
{
    public Action OnUseItem;
    public int currentSlot;

    public UsedItem(string name, string description, float weight,
        float price, ItemSize iconSize, string iconPath, string pickUpPath,
        int count, WearTypes wearType, WearState wearState, int slot = -1) :
        base(name, description, weight, price, iconSize, iconPath, pickUpPath, count, wearType, wearState)
    {
        currentSlot = slot;
    }

    public void UseItem()
    {
        // Going through Count fires OnUpdateCount before OnUseItem.
        Count--;
        if (OnUseItem != null)
        {
            OnUseItem();
        }
    }
}
