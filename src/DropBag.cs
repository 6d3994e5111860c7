using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bag window the player moves items into and out of. A Panel on the same object shows and hides
/// it through the CanvasGroup; its icons are parented under this object.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class DropBag : Singleton<DropBag>
{
    private IconsHolder holder;
    private CanvasGroup view;

    public IconsHolder Holder
    {
        get
        {
            if (holder == null)
            {
                holder = new IconsHolder(transform, WearState.Bag);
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
    /// Shown means alpha exactly 1, as Panel and ActionPopUp write only 1 or 0.
    /// </summary>
    public bool isActive
    {
        get
        {
            if (view == null)
            {
                view = GetComponent<CanvasGroup>();
            }
            return view != null && view.alpha == 1;
        }
    }

    public void ChangeItemBacklight(IconItem icon, bool enable)
    {
        icon.Backlight = enable;
    }

    public void RemoveItemToInventory(IconItem icon, int count)
    {
        Inventory.Instance.Holder.Move(icon, count);
    }

    /// <summary>
    /// Also reached from an equipment frame's popup, so a worn icon leaves its frame first.
    /// </summary>
    public void AddItemFromInventory(IconItem icon, int count)
    {
        if (Singleton<Equpment>.Instance != null)
        {
            Singleton<Equpment>.Instance.UpdateQuickSelect(icon, count);
        }
        Holder.Move(icon, count);
    }
}
