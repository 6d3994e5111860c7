using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the player wears: the EqupmentFrame children are the slots. A worn icon is parented under
/// its frame, except a quick-select item, which stays listed where it was (the inventory or the
/// sale list) with wearState Player.
/// </summary>
public class Equpment : Singleton<Equpment>
{
    public Action<IconItem> OnCreateItem;
    public Action<IconItem> OnWearItem;
    public Action<IconItem> OnTakeOffItem;
    public Action<IconItem> OnDropItem;

    /// <summary>
    /// Looked up on every use, as ArmorSlotsManager locks and unlocks frames through enabled.
    /// </summary>
    private EqupmentFrame[] Frames
    {
        get
        {
            return GetComponentsInChildren<EqupmentFrame>();
        }
    }

    /// <summary>
    /// The worn icons, in frame order.
    /// </summary>
    public List<IconItem> Icons
    {
        get
        {
            List<IconItem> icons = new List<IconItem>();
            foreach (EqupmentFrame frame in Frames)
            {
                if (frame.Full)
                {
                    icons.Add(frame.IconItem);
                }
            }
            return icons;
        }
    }

    /// <summary>
    /// Worn weapons (Player.WeaponCount).
    /// </summary>
    public int WeaponCount
    {
        get
        {
            return Icons.FindAll(x => x.Item is WeaponItem).Count;
        }
    }

    public bool CanPutOnQuickSelect
    {
        get
        {
            return CanPutOn(WearTypes.QuickSelect);
        }
    }

    public bool CanPutOn(WearTypes wearType)
    {
        return FreeFrame(wearType) != null;
    }

    private EqupmentFrame FreeFrame(WearTypes wearType)
    {
        return Array.Find(Frames, x => x.enabled && !x.Full && (x.WearType & wearType) != 0);
    }

    private EqupmentFrame FrameOf(IconItem icon)
    {
        return Array.Find(Frames, x => x.Full && x.IconItem == icon);
    }

    private void OnEnable()
    {
        EventManager.Instance.OnUseItem += OnUseItem;
    }

    private void OnDisable()
    {
        EventManager.Instance.OnUseItem -= OnUseItem;
    }

    /// <summary>
    /// A used-up quick-select stack frees its frame.
    /// </summary>
    private void OnUseItem(IconItem icon)
    {
        if (icon.Item.Count <= 0)
        {
            UpdateQuickSelect(icon, icon.Item.Count);
        }
    }

    public void AddItem(IconItem icon)
    {
        EqupmentFrame frame = FreeFrame(icon.Item.WearType);
        if (frame == null)
        {
            Debug.LogWarning("No free equipment frame for " + icon.Item.Name);
            return;
        }
        if ((icon.Item.WearType & WearTypes.QuickSelect) != WearTypes.QuickSelect)
        {
            IconsHolder.Take(icon, icon.Item.Count);
            icon.transform.SetParent(frame.transform);
        }
        icon.Item.wearState = WearState.Player;
        frame.SetIcon(icon);
        if (OnWearItem != null)
        {
            OnWearItem(icon);
        }
    }

    /// <summary>
    /// The callback places the icon (back into the inventory or the sale list).
    /// </summary>
    public void RemoveItem(IconItem icon, Action callback)
    {
        EqupmentFrame frame = FrameOf(icon);
        if (frame != null)
        {
            frame.RemoveIcon();
            if (OnTakeOffItem != null)
            {
                OnTakeOffItem(icon);
            }
        }
        if (callback != null)
        {
            callback();
        }
    }

    public void DropItem(IconItem icon)
    {
        EqupmentFrame frame = FrameOf(icon);
        if (frame != null)
        {
            frame.RemoveIcon();
        }
        if (OnDropItem != null)
        {
            OnDropItem(icon);
        }
        Inventory.Instance.DropItem(icon, icon.Item.Count, false);
    }

    /// <summary>
    /// When the whole stack of a worn icon leaves (sold, moved to the bag, dropped, used up), it
    /// leaves its frame. A part leaves the icon worn.
    /// </summary>
    public void UpdateQuickSelect(IconItem icon, int count)
    {
        if (count < icon.Item.Count)
        {
            return;
        }
        EqupmentFrame frame = FrameOf(icon);
        if (frame != null)
        {
            frame.RemoveIcon();
            if (OnTakeOffItem != null)
            {
                OnTakeOffItem(icon);
            }
        }
    }
}
