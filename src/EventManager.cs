using System;

/// <summary>
/// Single shared instance through which the game's parts send and hear events.
/// </summary>
public class EventManager
{
    private EventManager() { }
    private static readonly EventManager instance = new EventManager();

    public static EventManager Instance
    {
        get
        {
            return instance;
        }
    }

    public Action<PickUpItem> OnDestroyPickUpItem;
    public Action<IconItem> OnUseItem;
    public Action OnLevelReloadEnd;
    public Action OnSaveGame;
    public Action OnStartConversation;
    public Action OnStopConversation;
    public Action<InteractionObject> OnGetInteractionObject;
    public Action<bool> OnWeaponZoom;

    /// <summary>
    /// A picked up item goes into the inventory.
    /// </summary>
    public void PickUp(BaseItem item)
    {
        Inventory.Instance.CreateIcon(item, false);
    }

    /// <summary>
    /// Switches the highlight of the inventory icons whose item equals this one.
    /// </summary>
    public void ItemBacklight(BaseItem item, bool enable)
    {
        if (item == null)
        {
            return;
        }

        foreach (IconItem icon in Inventory.Instance.Icons)
        {
            if (item.Equals(icon.Item))
            {
                Inventory.Instance.ChangeItemBacklight(icon, enable);
            }
        }
    }
}
