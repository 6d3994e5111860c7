/*
 * Gives the shop four icon holders and forwards calls to the how-many and item properties windows.
 * Each holder is built on first access around its inspector transform and a matching WearState.
 * Moves between lists go through the destination holder's Move: buying moves icons into
 * ItemsForBuy and taking them back moves them into AllBuyItems, and selling works the same way
 * with the sale lists. As a Singleton, it is reached through UIManager.Instance.
 */
using System;
using UnityEngine;

/// <summary>
/// The shop's four icon lists and the shared windows (how many, item properties). A list without
/// its own transform keeps its icons under this object.
/// </summary>
public class UIManager : Singleton<UIManager>
{
    [SerializeField]
    private CanvasGroup shopWindow;
    [SerializeField]
    private PopUpHowMany howManyWindow;
    [SerializeField]
    private ItemProperties propertiesWindow;
    [SerializeField]
    private Transform allBuyItems;
    [SerializeField]
    private Transform itemsForBuy;
    [SerializeField]
    private Transform allSaleItems;
    [SerializeField]
    private Transform itemsForSale;

    private IconsHolder allBuyHolder;
    private IconsHolder forBuyHolder;
    private IconsHolder allSaleHolder;
    private IconsHolder forSaleHolder;

    public Action<bool> OnOpenOptionsMenu;

    /// <summary>
    /// The shop window is shown: alpha exactly 1, as Panel writes only 1 or 0.
    /// </summary>
    public bool ShopActive
    {
        get
        {
            return shopWindow != null && shopWindow.alpha == 1;
        }
    }

    /// <summary>
    /// The trader's goods.
    /// </summary>
    public IconsHolder AllBuyItems
    {
        get
        {
            return GetHolder(ref allBuyHolder, allBuyItems, WearState.AllBuyItems);
        }
    }

    public IconsHolder ItemsForBuy
    {
        get
        {
            return GetHolder(ref forBuyHolder, itemsForBuy, WearState.ItemsForBuy);
        }
    }

    /// <summary>
    /// The player's goods while trading.
    /// </summary>
    public IconsHolder AllSaleItems
    {
        get
        {
            return GetHolder(ref allSaleHolder, allSaleItems, WearState.AllSaleItems);
        }
    }

    public IconsHolder ItemsForSale
    {
        get
        {
            return GetHolder(ref forSaleHolder, itemsForSale, WearState.ItemsForSale);
        }
    }

    /// <summary>
    /// Builds the holder only while the field is null, writing it through the ref so the cached
    /// field itself is set. Nothing here clears the field, so a transform assigned afterwards is
    /// not picked up.
    /// </summary>
    private IconsHolder GetHolder(ref IconsHolder holder, Transform root, WearState state)
    {
        if (holder == null)
        {
            holder = new IconsHolder(root != null ? root : transform, state);
        }
        return holder;
    }

    public void DisableShopBacklight(IconItem icon)
    {
        icon.Backlight = false;
    }

    public void ShowSelectWindow(PopUpHowMany.Response response, IconItem icon, int max, Action callback)
    {
        howManyWindow.Open(response, icon, max, callback);
    }

    /// <summary>
    /// The callback runs once, when the properties window closes through ItemProperties.Close.
    /// </summary>
    public void ShowPropertiesWindow(BaseItem item, Action callback)
    {
        propertiesWindow.Show(item, callback);
    }

    public void AddForSale(IconItem icon)
    {
        AllSaleItems.Add(icon);
    }

    /// <summary>
    /// Makes a new icon for the item in the player's goods list, unlike AddForSale, which adds an
    /// icon that already exists.
    /// </summary>
    public void CreateSellIcon(BaseItem item)
    {
        AllSaleItems.Create(item);
    }

    public void MoveForBuy(IconItem icon, int count)
    {
        ItemsForBuy.Move(icon, count);
    }

    /// <summary>
    /// Taking icons back from the buy list moves them into AllBuyItems; the count is passed on to
    /// IconsHolder.Move.
    /// </summary>
    public void RemoveFromBuy(IconItem icon, int count)
    {
        AllBuyItems.Move(icon, count);
    }

    public void MoveForSell(IconItem icon, int count)
    {
        ItemsForSale.Move(icon, count);
    }

    public void RemoveFromSell(IconItem icon, int count)
    {
        AllSaleItems.Move(icon, count);
    }
}
