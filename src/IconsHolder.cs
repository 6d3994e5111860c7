using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One list of icons (the inventory, the bag, a shop list), all in one WearState, their objects
/// parented under Root. Every move of icons between lists goes through Take and Add.
/// </summary>
public class IconsHolder
{
    private readonly List<IconItem> icons = new List<IconItem>();

    public IconsHolder(Transform root, WearState state)
    {
        Root = root;
        State = state;
    }

    public Transform Root
    {
        get;
        private set;
    }

    public WearState State
    {
        get;
        private set;
    }

    public List<IconItem> Icons
    {
        get
        {
            return icons;
        }
    }

    /// <summary>
    /// Takes count of the icon's stack out of wherever it is. The whole stack is the icon itself,
    /// out of its holder; a part is a new icon for Copy(count), the source keeping the rest.
    /// </summary>
    public static IconItem Take(IconItem icon, int count)
    {
        StackableItem stack = icon.Item as StackableItem;
        if (stack == null || count >= stack.Count)
        {
            if (icon.Holder != null)
            {
                icon.Holder.Remove(icon);
            }
            return icon;
        }
        StackableItem part = stack.Copy(count);
        // The copy is a memberwise clone; the source's listeners stay with the source.
        part.OnUpdateCount = null;
        UsedItem used = part as UsedItem;
        if (used != null)
        {
            used.OnUseItem = null;
        }
        stack.Count = stack.Count - count;
        return IconItem.Create(part);
    }

    /// <summary>
    /// Puts the icon here: a stackable joins an equal stack already here (the arriving icon is
    /// destroyed), otherwise the icon is listed and parented here. Gives the icon that holds the
    /// item now.
    /// </summary>
    public IconItem Add(IconItem icon)
    {
        if (icon.Holder != null && icon.Holder != this)
        {
            icon.Holder.Remove(icon);
        }
        icon.Item.wearState = State;
        if (icon.Holder == this)
        {
            return icon;
        }
        if (icon.Item is StackableItem)
        {
            IconItem same = icons.Find(x => x.Item.Equals(icon.Item));
            if (same != null)
            {
                same.Item.Count = same.Item.Count + icon.Item.Count;
                Object.Destroy(icon.gameObject);
                return same;
            }
        }
        icons.Add(icon);
        icon.Holder = this;
        icon.transform.SetParent(Root);
        return icon;
    }

    public IconItem Create(BaseItem item)
    {
        return Add(IconItem.Create(item));
    }

    /// <summary>
    /// Moves count of the icon's stack here.
    /// </summary>
    public IconItem Move(IconItem icon, int count)
    {
        return Add(Take(icon, count));
    }

    public void Remove(IconItem icon)
    {
        if (icons.Remove(icon))
        {
            icon.Holder = null;
        }
    }
}
