/*
 * Tests the item action popup, the how-many count dialog, the properties window, the look button
 * and pickups. The helpers drive the popup as a player would: Offered shows the popup for an icon
 * and reads the labels of the visible buttons, Click presses one of them, and Choose sets the
 * count slider and confirms. Setting the bag or shop CanvasGroup alpha to 1 switches which actions
 * appear and where items go. The expected label strings encode both the actions offered and their
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests : GameScene
{
    /// <summary>
    /// An action button counts as shown only when its CanvasGroup alpha is exactly 1; hidden
    /// buttons stay in the hierarchy.
    /// </summary>
    ActionButton[] Shown()
    {
        return popup.GetComponentsInChildren<ActionButton>().Where(x => x.GetComponent<CanvasGroup>().alpha == 1).ToArray();
    }

    /// <summary>
    /// Opens the popup for the icon and returns the visible labels in hierarchy order, joined by
    /// commas.
    /// </summary>
    string Offered(IconItem icon)
    {
        popup.ShowActions(icon);
        return Labels();
    }

    string Labels()
    {
        return string.Join(", ", Shown().Select(x => x.GetComponentInChildren<Text>().text));
    }

    /// <summary>
    /// Single throws unless exactly one visible button has the label, so a missing or duplicated
    /// action fails the test.
    /// </summary>
    void Click(string label)
    {
        Shown().Single(x => x.GetComponentInChildren<Text>().text == label).GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>
    /// Sets the how-many slider to the count and presses confirm; used after actions that ask how
    /// many to move.
    /// </summary>
    void Choose(float count)
    {
        slider.value = count;
        howMany.GetComponentsInChildren<Button>().Single(x => x.name == "confirmButton").onClick.Invoke();
    }

    [Fact]
    public void ThePopupOffersWhatFitsTheItemAndItsState()
    {
        IconItem antirad = Icon(Antiradin(3));
        IconItem pistol = Icon(Pistol(10));
        IconItem bolts = Icon(Bolts(5));
        // Wear appears for antiradins and pistols, Use only for the antiradin and Unload only for
        // the pistol; bolts get just Properties and Drop.
        Assert.Equal("Properties, Wear, Use, Drop", Offered(antirad));
        Assert.Equal("Properties, Wear, Unload, Drop", Offered(pistol));
        Assert.Equal("Properties, Drop", Offered(bolts));

        // An open bag replaces Drop with To bag.
        bag.alpha = 1;
        Assert.Equal("Properties, Wear, Use, To bag", Offered(antirad));
        Assert.Equal("Properties, Wear, Unload, To bag", Offered(pistol));
        // The frame variant is expected to show four buttons, with To bag last.
        popup.ShowEqupmentFrameActions(antirad);
        Assert.Equal(4, Shown().Length);
        Assert.Equal("To bag", Shown()[3].GetComponentInChildren<Text>().text);

        bag.alpha = 0;
        equpment.AddItem(pistol);
        // With two pistols worn, a third pistol is no longer offered Wear.
        equpment.AddItem(Icon(Pistol(0)));
        Assert.Equal("Properties, Take off, Unload, Drop", Offered(pistol));
        Assert.Equal("Properties, Unload, Drop", Offered(Icon(Pistol(3))));
    }

    [Fact]
    public void InventoryActionsMoveTheItems()
    {
        IconItem pistol = Icon(Pistol(10));
        Offered(pistol);
        // Unload closes the popup and moves all 10 rounds into a new ammo icon.
        Click("Unload");
        Assert.False(popup.isActive);
        Assert.Equal(0, ((WeaponItem)pistol.Item).Ammo.Count);
        Assert.Equal(10, Inventory.Instance.Icons.Single(x => x.Item is AmmoItem).Item.Count);

        Offered(pistol);
        Click("Wear");
        Assert.Equal(WearState.Player, pistol.Item.wearState);
        Assert.Equal(1, player.WeaponCount);
        Assert.Equal("Properties, Take off, Drop", Offered(pistol));
        Click("Take off");
        Assert.Equal(WearState.Inventory, pistol.Item.wearState);
        Assert.Contains(pistol, Inventory.Instance.Icons);
        Assert.Equal(0, player.WeaponCount);

        IconItem bolts = Icon(Bolts(5));
        bolts.Backlight = true;
        Offered(bolts);
        // Drop opens the count dialog, and the highlight lasts until the count is confirmed. Then
        // 2 of the 5 bolts become a pickup in the scene and 3 stay.
        Click("Drop");
        Assert.True(bolts.Backlight);
        Choose(2);
        Assert.False(bolts.Backlight);
        Assert.Equal(3, bolts.Item.Count);
        Assert.Equal(2, Object.FindObjectsOfType<PickUpItem>().Single().Item.Count);

        bag.alpha = 1;
        Offered(bolts);
        Click("To bag");
        // Choosing all 3 moves the bolts icon itself into the bag. Taking 1 back leaves 2 there
        // and a new garbage icon of 1 in the inventory.
        Choose(3);
        Assert.Equal(WearState.Bag, bolts.Item.wearState);
        Assert.Equal("Properties, Take off", Offered(bolts));
        Click("Take off");
        Choose(1);
        Assert.Equal(2, bolts.Item.Count);
        Assert.Equal(1, Inventory.Instance.Icons.Single(x => x.Item is GarbageItem).Item.Count);
    }

    [Fact]
    public void UsingAnAntiradinFromThePopupLowersTheDose()
    {
        IconItem antirad = Icon(Antiradin(2));
        // One use takes the dose from 60 to 35, and the popup stays open while an antiradin is
        // left.
        player.RadiationHandler.Irradiate(60);
        Offered(antirad);
        Click("Use");
        Assert.True(popup.isActive);
        Assert.Equal(1, antirad.Item.Count);
        EventManager.Instance.OnSaveGame();
        Assert.Equal(35, PlayerSaveManager.LoadSave<float>("radiation"));

        Offered(antirad);
        Click("Wear");
        Assert.Equal("Properties, Take off, Use", Offered(antirad));
        // Using the last antiradin, while worn, closes the popup and leaves the equipment empty.
        Click("Use");
        Assert.False(popup.isActive);
        Assert.Empty(equpment.Icons);
    }

    [Fact]
    public void ShopActionsMoveBetweenTheBuyAndSaleLists()
    {
        // With the shop open, the actions move items between its lists instead of the inventory.
        shop.alpha = 1;
        UIManager ui = UIManager.Instance;
        IconItem bolts = Icon(Bolts(5));
        ui.AddForSale(bolts);
        Assert.Equal("Properties, Sell", Offered(bolts));
        Click("Sell");
        // Selling 4 of 5 splits a new icon of 4 into the sale list. Taking 4 back merges them into
        // the original 5 and empties the list.
        Choose(4);
        IconItem sold = ui.ItemsForSale.Icons.Single();
        Assert.Equal((4, 1), (sold.Item.Count, bolts.Item.Count));
        Assert.Equal("Properties, Take off", Offered(sold));
        Click("Take off");
        Choose(4);
        Assert.Equal(5, bolts.Item.Count);
        Assert.Empty(ui.ItemsForSale.Icons);

        // A buy-list item moves to ItemsForBuy through the Sell label, and back to AllBuyItems
        // through To bag.
        IconItem offer = ui.AllBuyItems.Create(Pistol(0));
        Assert.Equal("Properties, Sell", Offered(offer));
        Click("Sell");
        Assert.Equal(WearState.ItemsForBuy, offer.Item.wearState);
        Assert.Equal("Properties, To bag", Offered(offer));
        Click("To bag");
        Assert.Equal(WearState.AllBuyItems, offer.Item.wearState);

        IconItem pistol = Icon(Pistol(10));
        equpment.AddItem(pistol);
        Assert.Equal("Properties, Take off, Unload", Offered(pistol));
        // In shop mode, unloaded rounds and a taken-off weapon go to AllSaleItems rather than the
        // inventory.
        Click("Unload");
        Assert.Equal(10, ui.AllSaleItems.Icons.Single(x => x.Item is AmmoItem).Item.Count);
        Offered(pistol);
        Click("Take off");
        Assert.Contains(pistol, ui.AllSaleItems.Icons);
        Assert.Equal("Properties, Wear, Sell", Offered(pistol));
    }

    [Fact]
    public void ClickingAnIconOpensThePopupAndClosingClearsTheHighlight()
    {
        IconItem pistol = Icon(Pistol(10));
        // The rounds unloaded from another pistol are expected to be highlighted along with the
        // pistol, and the popup's Close clears both.
        IconItem rounds = Icon(Pistol(5).Unload());
        pistol.GetComponent<Button>().onClick.Invoke();
        Assert.True(popup.isActive);
        Assert.Equal("Properties, Wear, Unload, Drop", Labels());
        Assert.True(pistol.Backlight && rounds.Backlight);
        popup.GetComponentsInChildren<Button>().Single(x => x.name == "Close").onClick.Invoke();
        Assert.False(pistol.Backlight || rounds.Backlight);
        Assert.False(popup.isActive);
    }

    [Fact]
    public void HowManyRoundsConfirmsAndCloses()
    {
        List<string> heard = new List<string>();
        IconItem bolts = Icon(Bolts(5));
        Button[] buttons = howMany.GetComponentsInChildren<Button>();
        howMany.Open((icon, count) => heard.Add(icon.Item.Name + count), bolts, 5, () => heard.Add("callback"));
        // The label shows the slider as a whole count: 2.5 shows 2 and 3.6 shows 4.
        slider.value = 2.5f;
        Assert.Equal("2", howMany.GetComponentInChildren<Text>().text);
        slider.value = 3.6f;
        Assert.Equal("4", howMany.GetComponentInChildren<Text>().text);
        buttons.Single(x => x.name == "selectAllButton").onClick.Invoke();
        // Confirm runs the callback before the move action, which receives the icon and, after
        // select all, the count 5.
        buttons.Single(x => x.name == "confirmButton").onClick.Invoke();
        Assert.Equal(new[] { "callback", "Bolts5" }, heard);

        howMany.Open((icon, count) => heard.Add("moved"), bolts, 5, () => heard.Add("zero"));
        // This confirm is expected to run only the callback and no move. The close button likewise
        // runs only its callback and hides the dialog.
        buttons.Single(x => x.name == "confirmButton").onClick.Invoke();
        howMany.Open((icon, count) => heard.Add("moved"), bolts, 5, () => heard.Add("closed"));
        slider.value = 3;
        buttons.Single(x => x.name == "closeButton").onClick.Invoke();
        Assert.Equal(new[] { "callback", "Bolts5", "zero", "closed" }, heard);
        Assert.Equal(0, howMany.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void PropertiesShowALinePerPropertyAndCloseRunsTheCallback()
    {
        IconItem pistol = Icon(Pistol(10));
        pistol.Backlight = true;
        Offered(pistol);
        Click("Properties");
        Assert.Equal(1, properties.GetComponent<CanvasGroup>().alpha);
        properties.Close();
        Assert.False(pistol.Backlight);

        int closed = 0;
        UIManager.Instance.ShowPropertiesWindow(pistol.Item, () => closed++);
        ItemPropertiesLine[] lines = properties.GetComponentsInChildren<ItemPropertiesLine>();
        string Line(ItemPropertiesLine line) => string.Join(" ", line.GetComponentsInChildren<Text>().Select(x => x.text));
        Assert.Equal(new[] { "Weight 1", "Price 300", "Caliber 9x21", "Damage 30", "Ammo 10/15" }, lines.Take(5).Select(Line));
        // Ten property lines exist; the pistol fills eight and the last two stay hidden.
        Assert.Equal(new[] { 1f, 1, 1, 1, 1, 1, 1, 1, 0, 0 }, lines.Select(x => x.GetComponent<CanvasGroup>().alpha));

        properties.GetComponentsInChildren<Button>().Single(x => x.name == "Close").onClick.Invoke();
        // The Close button and a direct Close together run the callback only once.
        properties.Close();
        Assert.Equal(1, closed);
        Assert.Equal(0, properties.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void LookButtonShowsTheLocalizedNameAndRunsItsListener()
    {
        GameObject go = new GameObject("Look");
        // The object stays inactive until every component is added, so LookButton's Awake and
        // OnEnable run with the button and label present.
        go.SetActive(false);
        Button button = go.AddComponent<Button>();
        Text label = Part<Text>("Label", go.transform);
        LookButton look = go.AddComponent<LookButton>();
        go.SetActive(true);
        int clicks = 0;
        look.AddListener(() => clicks++);
        PickUpItem pickUp = new GameObject("Ammo").AddComponent<PickUpItem>();
        pickUp.Initialize(new GarbageItem("ammo", "d", 1, 1, ItemSize.Zero, "i", "p", 1, WearTypes.None, WearState.Inventory));

        // The label shows Ammo for the item named ammo, and both label and button turn on.
        EventManager.Instance.OnGetInteractionObject(pickUp);
        Assert.Equal(("Ammo", true, true), (label.text, label.enabled, button.interactable));
        // Zoom and a conversation each hide the label until they end.
        EventManager.Instance.OnWeaponZoom(true);
        Assert.False(label.gameObject.activeSelf);
        EventManager.Instance.OnWeaponZoom(false);
        EventManager.Instance.OnStartConversation();
        Assert.False(label.gameObject.activeSelf);
        EventManager.Instance.OnStopConversation();
        Assert.True(label.gameObject.activeSelf);
        button.onClick.Invoke();
        Assert.Equal(1, clicks);

        // A null interaction object disables the label and the button.
        EventManager.Instance.OnGetInteractionObject(null);
        Assert.Equal((false, false), (label.enabled, button.interactable));
    }

    [Fact]
    public void UsingAPickupPutsItsItemIntoTheInventory()
    {
        Clip("pickUpItem");
        AntiradinItem item = Antiradin(2);
        // An inventory icon already holds 1 antiradin, so picking up the 2 makes a stack of 3.
        Icon(item.Copy(1));
        PickUpItem pickUp = new GameObject("Pickup").AddComponent<PickUpItem>();
        pickUp.Initialize(item);
        PickUpItem empty = new GameObject("Empty").AddComponent<PickUpItem>();
        List<PickUpItem> gone = new List<PickUpItem>();
        EventManager.Instance.OnDestroyPickUpItem += gone.Add;
        // A pickup that was never given an item reports itself through OnDestroyPickUpItem after
        // one frame.
        Frames(1);
        Assert.Equal(new[] { empty }, gone);
        Assert.Equal("Antirad", pickUp.GetSprite.name);

        // OnUse plays the pickup sound and destroys the pickup, which Unity's == null shows only
        // after the next frame.
        pickUp.OnUse(player);
        Assert.Equal(3, Inventory.Instance.Icons.Single().Item.Count);
        Assert.True(AudioManager.Instance.GetComponent<AudioSource>().isPlaying);
        Assert.True(pickUp != null);
        Frames(1);
        Assert.True(pickUp == null);
        Assert.Equal(new[] { empty, pickUp }, gone);
        // Removing the handler keeps this list out of later raises of the event.
        EventManager.Instance.OnDestroyPickUpItem -= gone.Add;
    }

    [Fact]
    public void AFrameTakesTheIconAndSendsItBackToTheInventory()
    {
        IconItem pistol = Icon(Pistol(1));
        equpment.AddItem(pistol);
        // Full picks the one frame that took the pistol, and the icon leaves the inventory while
        // worn.
        EqupmentFrame frame = equpment.GetComponentsInChildren<EqupmentFrame>().Single(x => x.Full);
        Assert.Same(pistol, frame.IconItem);
        Assert.DoesNotContain(pistol, Inventory.Instance.Icons);

        // Emptying the frame returns the icon to the inventory in the Inventory state.
        frame.RemoveItem();
        Assert.False(frame.Full);
        Assert.Contains(pistol, Inventory.Instance.Icons);
        Assert.Equal(WearState.Inventory, pistol.Item.wearState);
    }
}
