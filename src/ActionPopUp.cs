/*
 * Shows a context menu of actions for one item icon. ShowActions and ShowEqupmentFrameActions
 * store the icon in curIcon, reset every child ActionButton, and then fill fixed slots. Each slot
 * gets an entry from buttonDescription and a handler, chosen by whether the item is a UsedItem, by
 * its wearState, and by whether the shop or drop bag is open. Handlers act on curIcon, clear its
 * highlight through DisableBacklight, and hide the menu. For stacks of more than one, they instead
 * pass a PopUpHowMany.Response and DisableBacklight to the UIManager's select window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class ActionPopUp : MonoBehaviour
{
    /// <summary>
    /// Serialized description of one button: its localized label, icon and layout data, handed to
    /// ActionButton.SetupButton. The code uses entries of buttonDescription by fixed index, and
    /// each index is always paired with the same kind of handler (index 3 with ShowItemProperties,
    /// index 2 with the drop handlers).
    /// </summary>
    [Serializable]
    public class ButtonDescription
    {
        public Localization.LocalizedStringBundle name;
        public Sprite icon;
        public RectTransformData rectData;
    }

    [SerializeField]
    private Button close;
    [SerializeField]
    private ButtonDescription[] buttonDescription;

    /// <summary>
    /// Found in Awake. isActive and SetActive both read it, so neither works before Awake has run.
    /// </summary>
    private CanvasGroup view;
    /// <summary>
    /// Collected from children in hierarchy order. Slots are addressed by index up to 5, so at
    /// least six ActionButton children are needed.
    /// </summary>
    private ActionButton[] button;

    /// <summary>
    /// Set only by ShowActions and ShowEqupmentFrameActions. DisableBacklight and every handler
    /// dereference it, so one of those two must run first.
    /// </summary>
    private IconItem curIcon;
    public bool isActive
    {
        // True only when alpha is exactly 1, the value SetActive(true) writes. Visibility lives in
        // the CanvasGroup, so the GameObject itself stays active while hidden.
        get { return view.alpha == 1; }
    }

    static PopUpHowMany.Response tm;

    void Awake()
    {
        view = GetComponent<CanvasGroup>();
        close.onClick.AddListener(OnCloseButtonClick);
        button = GetComponentsInChildren<ActionButton>();
    }

    /// <summary>
    /// Sets all three CanvasGroup flags together, so a hidden menu is neither drawn nor able to
    /// receive clicks.
    /// </summary>
    private void SetActive(bool enable)
    {
        view.alpha = enable ? 1 : 0;
        view.blocksRaycasts = enable;
        view.interactable = enable;
    }

    public void OnCloseButtonClick()
    {
        DisableBacklight();
        Singleton<AudioManager>.Instance.PlaySound("actionPopUp_onCloseClick");
        SetActive(false);
    }

    /// <summary>
    /// Picks where to clear the highlight from the item's current wearState. Inventory items go to
    /// the shop when it is open and to the inventory otherwise. Bag items go to the DropBag. The
    /// four shop states go to the UIManager. Any other state, such as Player, gets no per-icon
    /// call. Weapons also have their loaded ammo un-highlighted through EventManager.
    /// </summary>
    private void DisableBacklight()
    {
        switch (curIcon.Item.wearState)
        {
            case WearState.Inventory:
                if (Singleton<UIManager>.Instance.ShopActive)
                    Singleton<UIManager>.Instance.DisableShopBacklight(curIcon);
                else
                    Inventory.Instance.ChangeItemBacklight(curIcon, false);
                break;
            case WearState.Bag:
                Singleton<DropBag>.Instance.ChangeItemBacklight(curIcon, false);
                break;
            case WearState.AllBuyItems:
            case WearState.ItemsForBuy:
            case WearState.AllSaleItems:
            case WearState.ItemsForSale:
                Singleton<UIManager>.Instance.DisableShopBacklight(curIcon);
                break;
        }
        WeaponItem weapon = curIcon.Item as WeaponItem;
        if (weapon != null)
            EventManager.Instance.ItemBacklight(weapon.Ammo, false);
    }

    public void ShowActions(IconItem icon)
    {
        curIcon = icon;
        ResetButtons();
        // UsedItem and plain items take different menus for Inventory, Player and AllSaleItems,
        // but share the Bag and buy/sell-list menus. A wearState with no case still shows the
        // menu, holding only the reset buttons.
        if (icon.Item is UsedItem)
        {
            switch (icon.Item.wearState)
            {
                case WearState.Bag:
                    ShowBagActions();
                    break;
                case WearState.Inventory:
                    ShowInventoryUsableActions();
                    break;
                case WearState.Player:
                    ShowPlayerUsableActions();
                    break;
                case WearState.AllBuyItems:
                    ShowMoveForBuy();
                    break;
                case WearState.AllSaleItems:
                    ShowUsedSaleActions();
                    break;
                case WearState.ItemsForBuy:
                    ShowRemoveFromBuy();
                    break;
                case WearState.ItemsForSale:
                    ShowRemoveFromSell();
                    break;
            }
        }
        else
        {
            switch (icon.Item.wearState)
            {
                case WearState.Bag:
                    ShowBagActions();
                    break;
                case WearState.Inventory:
                    ShowInventoryActions();
                    break;
                case WearState.Player:
                    ShowEqupmentActions();
                    break;
                case WearState.AllBuyItems:
                    ShowMoveForBuy();
                    break;
                case WearState.AllSaleItems:
                    ShowSaleActions();
                    break;
                case WearState.ItemsForBuy:
                    ShowRemoveFromBuy();
                    break;
                case WearState.ItemsForSale:
                    ShowRemoveFromSell();
                    break;
            }
        }
        SetActive(true);
    }

    /// <summary>
    /// Uses a fixed layout whatever the wearState: properties, take off and use. It then adds a
    /// move-to-bag button if the DropBag is open, or a drop button if neither the bag nor the shop
    /// is open. InventoryUseItem casts the item to UsedItem, so this menu expects a usable item.
    /// </summary>
    public void ShowEqupmentFrameActions(IconItem icon)
    {
        curIcon = icon;
        ResetButtons();
        button[0].SetupButton(buttonDescription[3], ShowItemProperties);
        button[1].SetupButton(buttonDescription[7], EqupmentTakeOff);
        button[2].SetupButton(buttonDescription[6], InventoryUseItem);
        if (Singleton<DropBag>.Instance.isActive)
            button[3].SetupButton(buttonDescription[9], InventoryTakeOff);
        else if (!Singleton<UIManager>.Instance.ShopActive)
            button[5].SetupButton(buttonDescription[2], InventoryDrop);
        SetActive(true);
    }

    /// <summary>
    /// Clears every slot so buttons set up for a previously shown item do not remain.
    /// </summary>
    private void ResetButtons()
    {
        for (int i = 0; i < button.Length; i++)
            button[i].ResetButton();
    }

    private void ShowBagActions()
    {
        button[0].SetupButton(buttonDescription[3], ShowItemProperties);
        button[1].SetupButton(buttonDescription[7], BagTake);
    }

    private bool WeaponLoaded()
    {
        WeaponItem weapon = curIcon.Item as WeaponItem;
        return (weapon != null && weapon.Ammo.Count > 0);
    }

    /// <summary>
    /// A stack with Count above 1 opens the select window with DropBag.RemoveItemToInventory as the
    /// response and the stack size as the maximum, so a stack of 5 offers 0 to 5. Anything else
    /// moves its whole Count at once and plays a sound. The menu hides on both paths. The same
    /// split appears in the other take, drop, move and remove handlers below.
    /// </summary>
    private void BagTake()
    {
        StackableItem item = curIcon.Item as StackableItem;
        if (item != null && item.Count > 1)
        {
            PopUpHowMany.Response HowManyTake = Singleton<DropBag>.Instance.RemoveItemToInventory;
            Singleton<UIManager>.Instance.ShowSelectWindow(HowManyTake, curIcon, item.Count, DisableBacklight);
        }
        else
        {
            DisableBacklight();
            Singleton<DropBag>.Instance.RemoveItemToInventory(curIcon, curIcon.Item.Count);
            Singleton<AudioManager>.Instance.PlaySound("moveItem");
        }
        SetActive(false);
    }

    private void ShowInventoryActions()
    {
        button[0].SetupButton(buttonDescription[3], ShowItemProperties);
        // Tests the QuickSelect bit of the WearType flags, so an item that also carries other bits
        // still counts as quick-select.
        if ((curIcon.Item.WearType & WearTypes.QuickSelect) == WearTypes.QuickSelect)
        {
            if (curIcon.Item.wearState == 0)
            {
                if (Singleton<Equpment>.Instance.CanPutOnQuickSelect)
                    button[1].SetupButton(buttonDescription[0], InventoryWear);
                if (!curIcon.Item.IsQuestItem)
                    button[5].SetupButton(buttonDescription[2], InventoryDrop);
                if (Singleton<DropBag>.Instance.isActive)
                    button[3].SetupButton(buttonDescription[9], InventoryTakeOff);
            }
            else
                button[1].SetupButton(buttonDescription[7], EqupmentTakeOff);
        }
        else if (curIcon.Item.WearType != 0 && curIcon.Item.wearState == WearState.Inventory)
        {
            WeaponItem weapon = curIcon.Item as WeaponItem;
            if (weapon != null)
            {
                if (Singleton<Player>.Instance.WeaponCount < 2)
                    button[1].SetupButton(buttonDescription[0], InventoryWear);
                if (weapon.Ammo.Count > 0)
                    button[2].SetupButton(buttonDescription[1], InventoryUnloadWeapon);
            }
            else if (Singleton<Equpment>.Instance.CanPutOn(curIcon.Item.WearType))
                button[1].SetupButton(buttonDescription[0], InventoryWear);
            // Quest items get neither a move-to-bag nor a drop button. The bag button replaces
            // drop while the bag is open.
            if (Singleton<DropBag>.Instance.isActive)
            {
                if (!curIcon.Item.IsQuestItem)
                    button[3].SetupButton(buttonDescription[9], InventoryTakeOff);
            }
            else if (!curIcon.Item.IsQuestItem)
                button[5].SetupButton(buttonDescription[2], InventoryDrop);
        }
        else
            if (Singleton<DropBag>.Instance.isActive)
            button[3].SetupButton(buttonDescription[9], InventoryTakeOff);
        else if (!curIcon.Item.IsQuestItem)
            button[5].SetupButton(buttonDescription[2], InventoryDrop);
    }

    /// <summary>
    /// The highlight is cleared before Equpment.AddItem, so DisableBacklight routes by the
    /// wearState the item had when the menu opened.
    /// </summary>
    private void InventoryWear()
    {
        DisableBacklight();
        Singleton<Equpment>.Instance.AddItem(curIcon);
        SetActive(false);
    }

    /// <summary>
    /// The cast assumes a weapon, which holds because this handler is offered only for loaded
    /// WeaponItems. The AmmoItem returned by Unload gets its own inventory icon.
    /// </summary>
    private void InventoryUnloadWeapon()
    {
        WeaponItem weapon = (WeaponItem)curIcon.Item;
        AmmoItem newBullets = weapon.Unload();
        Inventory.Instance.CreateIcon(newBullets, false);
        Singleton<AudioManager>.Instance.PlaySound("unloadWeapon");
        DisableBacklight();
        SetActive(false);
    }

    private void InventoryTakeOff()
    {
        StackableItem item = curIcon.Item as StackableItem;
        if (item != null && item.Count > 1)
        {
            PopUpHowMany.Response HowManyToBag = Singleton<DropBag>.Instance.AddItemFromInventory;
            Singleton<UIManager>.Instance.ShowSelectWindow(HowManyToBag, curIcon, item.Count, DisableBacklight);
        }
        else
        {
            DisableBacklight();
            Singleton<DropBag>.Instance.AddItemFromInventory(curIcon, curIcon.Item.Count);
            Singleton<AudioManager>.Instance.PlaySound("moveItem");
        }
        SetActive(false);
    }

    private void InventoryDrop()
    {
        StackableItem item = curIcon.Item as StackableItem;
        if (item != null && item.Count > 1)
        {
            // Adapts the three-argument DropItem to the two-argument Response by fixing the last
            // argument to false.
            PopUpHowMany.Response HowManyDrop = (iconItem, count) => Inventory.Instance.DropItem(iconItem, count,false);
            Singleton<UIManager>.Instance.ShowSelectWindow(HowManyDrop, curIcon, item.Count, DisableBacklight);
        }
        else
        {
            DisableBacklight();
            Inventory.Instance.DropItem(curIcon, curIcon.Item.Count,false);
        }
        SetActive(false);
    }

    /// <summary>
    /// Drop is offered only when no shop or bag is open and the item is not a quest item. Unload
    /// appears only while the weapon holds ammo.
    /// </summary>
    private void ShowEqupmentActions()
    {
        button[0].SetupButton(buttonDescription[3], ShowItemProperties);
        button[1].SetupButton(buttonDescription[7], EqupmentTakeOff);
        if (!Singleton<UIManager>.Instance.ShopActive && !Singleton<DropBag>.Instance.isActive && !curIcon.Item.IsQuestItem)
        {
            button[5].SetupButton(buttonDescription[2], EqupmentDrop);
        }
        if (WeaponLoaded())
            button[2].SetupButton(buttonDescription[1], EqupmentUnloadWeapon);
    }

    /// <summary>
    /// The highlight is cleared first, while wearState still reflects the equipped state.
    /// Non-quick-select items get a callback for Equpment.RemoveItem: it adds the item to the sale
    /// list when the shop is open, or repositions it in the inventory otherwise, and then refreshes
    /// the menu. Quick-select items get no callback; their wearState is set directly instead.
    /// </summary>
    private void EqupmentTakeOff()
    {
        DisableBacklight();
        Action RemoveCallBack = null;
        // The callbacks capture this local, so they act on this icon even if curIcon has been
        // replaced by the time Equpment calls them.
        var icon = curIcon;
        if (Singleton<UIManager>.Instance.ShopActive)
        {
            if ((curIcon.Item.WearType & WearTypes.QuickSelect) != WearTypes.QuickSelect)
            {
                RemoveCallBack = () =>
                {
                    Singleton<UIManager>.Instance.AddForSale(icon);
                    UpdatePopUpButton();
                };
            }
            else
                curIcon.Item.wearState = WearState.AllSaleItems;
        }
        else
        {
            if ((curIcon.Item.WearType & WearTypes.QuickSelect) != WearTypes.QuickSelect)
            {
                RemoveCallBack = () =>
                {
                    Inventory.Instance.UpdateIconPosition(icon);
                    UpdatePopUpButton();
                };
            }
            else
                curIcon.Item.wearState = WearState.Inventory;
        }
        Singleton<Equpment>.Instance.RemoveItem(curIcon, RemoveCallBack);
        SetActive(false);
    }

    /// <summary>
    /// Acts only while the menu is visible, and only for an item with a nonzero WearType. It then
    /// reads curIcon, which may by now be a different icon from the one taken off. A weapon gets
    /// the wear button back in slot 1 when the player holds fewer than two weapons.
    /// </summary>
    private void UpdatePopUpButton()
    {
        if (!isActive) return;
        if (curIcon.Item.WearType == 0) return;
        WeaponItem weapon = curIcon.Item as WeaponItem;
        if (weapon != null && Singleton<Player>.Instance.WeaponCount < 2)
            button[1].SetupButton(buttonDescription[0], InventoryWear);
    }

    private void EqupmentDrop()
    {
        DisableBacklight();
        Singleton<Equpment>.Instance.DropItem(curIcon);
        SetActive(false);
    }

    /// <summary>
    /// The unloaded ammo goes to the sell list while the shop is open, and to the inventory
    /// otherwise.
    /// </summary>
    private void EqupmentUnloadWeapon()
    {
        DisableBacklight();
        WeaponItem weapon = (WeaponItem)curIcon.Item;
        AmmoItem newBullets = weapon.Unload();
        if (Singleton<UIManager>.Instance.ShopActive)
        {
            Singleton<UIManager>.Instance.CreateSellIcon(newBullets);
        }
        else
            Inventory.Instance.CreateIcon(newBullets, false);
        Singleton<AudioManager>.Instance.PlaySound("unloadWeapon");
        SetActive(false);
    }

    /// <summary>
    /// Usable items. Quick-select ones in the inventory may be worn when Equpment has room and the
    /// item is not a quest item. Other usable items get the use button with buttonDescription[4]
    /// instead of [6], plus take off.
    /// </summary>
    private void ShowInventoryUsableActions()
    {
        button[0].SetupButton(buttonDescription[3], ShowItemProperties);
        if ((curIcon.Item.WearType & WearTypes.QuickSelect) == WearTypes.QuickSelect)
        {
            if (curIcon.Item.wearState == WearState.Inventory)
            {
                if (Singleton<Equpment>.Instance.CanPutOnQuickSelect && !curIcon.Item.IsQuestItem)
                {
                    button[1].SetupButton(buttonDescription[0], InventoryWear);
                }
                if (!curIcon.Item.IsQuestItem)
                    button[2].SetupButton(buttonDescription[6], InventoryUseItem);
                if (Singleton<DropBag>.Instance.isActive)
                    button[3].SetupButton(buttonDescription[9], InventoryTakeOff);
                else if (!curIcon.Item.IsQuestItem)
                    button[5].SetupButton(buttonDescription[2], InventoryDrop);
            }
            else
            {
                if (!curIcon.Item.IsQuestItem)
                    button[2].SetupButton(buttonDescription[6], InventoryUseItem);
                if (Singleton<DropBag>.Instance.isActive)
                    button[3].SetupButton(buttonDescription[9], InventoryTakeOff);
                else if (!curIcon.Item.IsQuestItem)
                    button[5].SetupButton(buttonDescription[2], InventoryDrop);
            }
        }
        else
        {
            if (!curIcon.Item.IsQuestItem)
                button[2].SetupButton(buttonDescription[4], InventoryUseItem);
            button[1].SetupButton(buttonDescription[7], EqupmentTakeOff);
        }
    }

    /// <summary>
    /// The menu stays open while the stack still has items, so the item can be used again. It
    /// closes and clears the highlight only once Count reaches 0.
    /// </summary>
    private void InventoryUseItem()
    {
        ((UsedItem)curIcon.Item).UseItem();
        if (curIcon.Item.Count == 0)
        {
            DisableBacklight();
            SetActive(false);
        }
    }

    private void ShowPlayerUsableActions()
    {
        button[0].SetupButton(buttonDescription[3], ShowItemProperties);
        button[2].SetupButton(buttonDescription[6], InventoryUseItem);
        button[1].SetupButton(buttonDescription[7], EqupmentTakeOff);
    }

    private void ShowMoveForBuy()
    {
        button[0].SetupButton(buttonDescription[3], ShowItemProperties);
        button[1].SetupButton(buttonDescription[8], MoveForBuy);
    }

    private void MoveForBuy()
    {
        StackableItem item = curIcon.Item as StackableItem;
        if (item != null && item.Count > 1)
        {
            PopUpHowMany.Response HowMany = Singleton<UIManager>.Instance.MoveForBuy;
            Singleton<UIManager>.Instance.ShowSelectWindow(HowMany, curIcon, item.Count, DisableBacklight);
        }
        else
        {
            DisableBacklight();
            Singleton<UIManager>.Instance.MoveForBuy(curIcon, curIcon.Item.Count);
            Singleton<AudioManager>.Instance.PlaySound("moveForBuy");
        }
        SetActive(false);
    }

    private void ShowSaleActions()
    {
        button[0].SetupButton(buttonDescription[3], ShowItemProperties);
        if (!curIcon.Item.IsQuestItem)
            button[3].SetupButton(buttonDescription[8], MoveForSale);
        // True when either hand bit is set in the WearType flags. Such items can be worn while the
        // player holds fewer than two weapons, and unloaded when they are a loaded WeaponItem.
        if ((curIcon.Item.WearType & (WearTypes.LeftHand | WearTypes.RightHand)) != 0)
        {
            if (Singleton<Player>.Instance.WeaponCount < 2)
                button[1].SetupButton(buttonDescription[0], WearSaleItem);
            WeaponItem weapon = curIcon.Item as WeaponItem;
            if (weapon != null && weapon.Ammo.Count > 0)
                button[2].SetupButton(buttonDescription[1], UnloadSaleWeapon);
        }
        else if (Singleton<Equpment>.Instance.CanPutOn(curIcon.Item.WearType))
            button[1].SetupButton(buttonDescription[0], WearSaleItem);
    }

    private void ShowUsedSaleActions()
    {
        button[0].SetupButton(buttonDescription[3], ShowItemProperties);
        // Wear is offered only for quick-select items still in the sale stock, and only when
        // Equpment has a free quick-select place.
        if ((curIcon.Item.WearType & WearTypes.QuickSelect) == WearTypes.QuickSelect
            && curIcon.Item.wearState == WearState.AllSaleItems
            && Singleton<Equpment>.Instance.CanPutOnQuickSelect)
        {
            button[1].SetupButton(buttonDescription[0], WearSaleItem);
        }
        button[3].SetupButton(buttonDescription[8], MoveForSale);
        button[2].SetupButton(buttonDescription[6], InventoryUseItem);
    }

    /// <summary>
    /// The Response is a multicast delegate: Equpment.UpdateQuickSelect runs first, then
    /// UIManager.MoveForSell, both with the chosen count. The single-item path calls the same two
    /// methods in the same order.
    /// </summary>
    private void MoveForSale()
    {
        StackableItem item = curIcon.Item as StackableItem;
        if (item != null && item.Count > 1)
        {
            PopUpHowMany.Response HowMany = Singleton<Equpment>.Instance.UpdateQuickSelect;
            HowMany += Singleton<UIManager>.Instance.MoveForSell;
            Singleton<UIManager>.Instance.ShowSelectWindow(HowMany, curIcon, item.Count, DisableBacklight);
        }
        else
        {
            DisableBacklight();
            Singleton<Equpment>.Instance.UpdateQuickSelect(curIcon, curIcon.Item.Count);
            Singleton<UIManager>.Instance.MoveForSell(curIcon, curIcon.Item.Count);
            Singleton<AudioManager>.Instance.PlaySound("moveForSell");
        }
        SetActive(false);
    }

    private void WearSaleItem()
    {
        DisableBacklight();
        Singleton<Equpment>.Instance.AddItem(curIcon);
        SetActive(false);
    }
    
    /// <summary>
    /// Puts the ammo into the sell list, then closes through OnCloseButtonClick, which also clears
    /// the highlight and plays the close sound.
    /// </summary>
    private void UnloadSaleWeapon()
    {
        WeaponItem weapon = (WeaponItem)curIcon.Item;
        AmmoItem newBullets = weapon.Unload();
        Singleton<UIManager>.Instance.CreateSellIcon(newBullets);
        OnCloseButtonClick();
    }

    private void ShowRemoveFromBuy()
    {
        button[0].SetupButton(buttonDescription[3], ShowItemProperties);
        button[1].SetupButton(buttonDescription[9], RemoveFromBuy);
    }

    private void RemoveFromBuy()
    {
        StackableItem item = curIcon.Item as StackableItem;
        if (item != null && item.Count > 1)
        {
            PopUpHowMany.Response HowMany = Singleton<UIManager>.Instance.RemoveFromBuy;
            Singleton<UIManager>.Instance.ShowSelectWindow(HowMany, curIcon, item.Count, DisableBacklight);
        }
        else
        {
            DisableBacklight();
            Singleton<UIManager>.Instance.RemoveFromBuy(curIcon, curIcon.Item.Count);
            Singleton<AudioManager>.Instance.PlaySound("removeFromBuy");
        }
        SetActive(false);
    }

    private void ShowRemoveFromSell()
    {
        button[0].SetupButton(buttonDescription[3], ShowItemProperties);
        button[1].SetupButton(buttonDescription[7], RemoveFromSell);
    }

    private void RemoveFromSell()
    {
        StackableItem item = curIcon.Item as StackableItem;
        if (item != null && item.Count > 1)
        {
            PopUpHowMany.Response HowMany = Singleton<UIManager>.Instance.RemoveFromSell;
            Singleton<UIManager>.Instance.ShowSelectWindow(HowMany, curIcon, item.Count, DisableBacklight);
        }
        else
        {
            DisableBacklight();
            Singleton<UIManager>.Instance.RemoveFromSell(curIcon, curIcon.Item.Count);
            Singleton<AudioManager>.Instance.PlaySound("removeFromSell");
        }
        SetActive(false);
    }

    /// <summary>
    /// Leaves the menu open. For items not on the player, DisableBacklight is handed to the
    /// properties window to run later. For equipped items the highlight is cleared at once and no
    /// callback is passed.
    /// </summary>
    private void ShowItemProperties()
    {
        if (curIcon.Item.wearState != WearState.Player)
        {
            Singleton<UIManager>.Instance.ShowPropertiesWindow(curIcon.Item, DisableBacklight);
        }
        else
        {
            DisableBacklight();
            Singleton<UIManager>.Instance.ShowPropertiesWindow(curIcon.Item,null);
        }
        Singleton<AudioManager>.Instance.PlaySound("onShowItemProperties");
    }
}
