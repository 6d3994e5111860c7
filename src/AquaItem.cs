/*
 * A drink item that adds no members to the edible base. Its constructor only reorders its
 * arguments, passing wear type and state before heal power and calories. The slot overload runs
 * that constructor and then records the slot.
 */
using Mono.Data.Sqlite;
using UnityEngine;

public class AquaItem : EdibleItem
{
    public AquaItem(string name, string description, float weight, float price, ItemSize iconSize, string iconPath, string pickUpPath, int count, string healpower, float calories, WearTypes wearType, WearState wearState) :
        base(name, description, weight, price, iconSize, iconPath, pickUpPath, count, wearType, wearState, healpower, calories)
    {
    }

    public AquaItem(string name, string description, float weight, float price, ItemSize iconSize, string iconPath, string pickUpPath, int count, string healpower, float calories, WearTypes wearType, WearState wearState, int slot) :
        this(name, description, weight, price, iconSize, iconPath, pickUpPath, count, healpower, calories, wearType, wearState)
    {
        currentSlot = slot;
    }
}
