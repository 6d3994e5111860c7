using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's inventory: its icons are parented under this object. Worn quick-select items
/// stay listed here with wearState Player.
/// </summary>
public class Inventory : Singleton<Inventory>
{
    private IconsHolder holder;

    public IconsHolder Holder
    {
        get
        {
            if (holder == null)
            {
                holder = new IconsHolder(transform, WearState.Inventory);
            }
            return holder;
        }
    }

    public List<IconItem> Icons
    {
        get
        {
            return Holder.Icons;
        }
    }

    /// <summary>
    /// Every caller passes false and nothing gives the flag a meaning, so it is unused.
    /// </summary>
    public IconItem CreateIcon(BaseItem item, bool flag)
    {
        return Holder.Create(item);
    }

    /// <summary>
    /// Count of the icon's stack leaves into the world as a pickup before the player. The flag is
    /// unused, as in CreateIcon.
    /// </summary>
    public void DropItem(IconItem icon, int count, bool flag)
    {
        // Without a pickup prefab (ObjectManager logs it) the item stays in the inventory.
        GameObject obj = ObjectManager.Instance.GetObject(icon.Item.PickUpPath);
        if (obj == null)
        {
            return;
        }
        // A worn icon (dropped from its equipment frame's popup) leaves its frame first.
        if (Singleton<Equpment>.Instance != null)
        {
            Singleton<Equpment>.Instance.UpdateQuickSelect(icon, count);
        }
        IconItem dropped = IconsHolder.Take(icon, count);
        PickUpItem pickUp = obj.GetComponent<PickUpItem>();
        if (pickUp == null)
        {
            pickUp = obj.AddComponent<PickUpItem>();
        }
        pickUp.Initialize(dropped.Item);
        Player player = Singleton<Player>.Instance;
        if (player != null)
        {
            obj.transform.position = player.transform.position + player.transform.forward;
        }
        Destroy(dropped.gameObject);
    }

    public void UpdateIconPosition(IconItem icon)
    {
        Holder.Add(icon);
    }

    public void ChangeItemBacklight(IconItem icon, bool enable)
    {
        icon.Backlight = enable;
    }
}
