/*
 * Builds a complete test scene in the constructor. It creates a Canvas object, keeps it inactive,
 * and adds each UI part under it with the Part and Child helpers. It then wires the parts' private
 * references by name with EngineHost.SetField before switching the canvas on. After activation it
 * adds the player with an FPCamera child and runs one frame. The static helpers make items and
 * register their icon and pickup prefabs as resources, and Icon then asks Inventory.Instance for a
 * new icon.
 */
using System.Linq;
using Localization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The inventory, bag, shop and equipment UI with its popups, and the player, joined as a scene
/// file would join them. The bag and the shop start hidden.
/// </summary>
public abstract class GameScene : SceneTest
{
    protected readonly ActionPopUp popup;
    protected readonly PopUpHowMany howMany;
    protected readonly Slider slider;
    protected readonly ItemProperties properties;
    protected readonly CanvasGroup bag;
    protected readonly CanvasGroup shop;
    protected readonly Equpment equpment;
    protected readonly Player player;
    protected readonly GameObject camera;

    protected GameScene()
    {
        GameObject root = new GameObject("Canvas");
        // The root stays inactive while parts are added and fields are set, so no component is
        // activated before its references are wired. The later root.SetActive(true) switches the
        // whole canvas on at once.
        root.SetActive(false);

        howMany = Part<PopUpHowMany>("HowMany", root.transform);
        slider = Part<Slider>("Slider", howMany.transform);
        // SetField takes each field name as a string, so every name here must match the field
        // declared in the target class. A rename there is not caught at compile time.
        EngineHost.SetField(howMany, "m_slider", slider);
        EngineHost.SetField(howMany, "countLabel", Part<Text>("Count", howMany.transform));
        foreach (string field in new[] { "confirmButton", "selectAllButton", "closeButton" })
        {
            EngineHost.SetField(howMany, field, Part<Button>(field, howMany.transform));
        }
        EngineHost.SetField(howMany, "background", Part<RectTransform>("Background", howMany.transform));

        properties = Part<ItemProperties>("Properties", root.transform);
        EngineHost.SetField(properties, "closeButton", Part<Button>("Close", properties.transform));
        for (int i = 0; i < 10; i++)
        {
            ItemPropertiesLine line = Part<ItemPropertiesLine>("Line", properties.transform);
            EngineHost.SetField(line, "skin", Part<Image>("Skin", line.transform));
            EngineHost.SetField(line, "text", Part<Text>("Text", line.transform));
            EngineHost.SetField(line, "count", Part<Text>("Count", line.transform));
        }

        shop = Part<CanvasGroup>("Shop", root.transform);
        shop.alpha = 0;
        UIManager ui = Part<UIManager>("UI", root.transform);
        EngineHost.SetField(ui, "shopWindow", shop);
        EngineHost.SetField(ui, "howManyWindow", howMany);
        EngineHost.SetField(ui, "propertiesWindow", properties);
        Part<Inventory>("Inventory", root.transform);
        // The CanvasGroup is taken from the DropBag's object with GetComponent, not added here.
        bag = Part<DropBag>("Bag", root.transform).GetComponent<CanvasGroup>();
        bag.alpha = 0;

        equpment = Part<Equpment>("Equpment", root.transform);
        Frame("Quick", equpment.transform, WearTypes.QuickSelect);
        Frame("Right", equpment.transform, WearTypes.RightHand);
        Frame("Left", equpment.transform, WearTypes.LeftHand);
        Frame("Armor", equpment.transform, WearTypes.Armor);
        ArmorSlotsManager slots = Part<ArmorSlotsManager>("Slots", equpment.transform);
        // These are two separate Sprite instances, so the unlocked and locked sprites never
        // compare equal, since Object == falls back to reference identity.
        EngineHost.SetField(slots, "unlockedItemSprite", new Sprite());
        EngineHost.SetField(slots, "lockedItemSprite", new Sprite());
        Frame("Slot1", slots.transform, WearTypes.ArmorSlot).gameObject.AddComponent<Image>();
        Frame("Slot2", slots.transform, WearTypes.ArmorSlot).gameObject.AddComponent<Image>();

        popup = Part<ActionPopUp>("Popup", root.transform);
        EngineHost.SetField(popup, "close", Part<Button>("Close", popup.transform));
        // The array keeps this order, so buttonDescription[i] carries keys[i]. "use" is listed
        // twice, at positions 4 and 6, which gives ten entries.
        string[] keys = { "wear", "unload", "drop", "properties", "use", "take", "use", "takeOff", "moveForSale", "toBag" };
        EngineHost.SetField(popup, "buttonDescription", keys.Select(key =>
        {
            LocalizedStringBundle name = new LocalizedStringBundle();
            EngineHost.SetField(name, "key", key);
            return new ActionPopUp.ButtonDescription { name = name };
        }).ToArray());
        for (int i = 0; i < 6; i++)
        {
            GameObject button = Child("Button" + i, popup.transform);
            button.AddComponent<Button>();
            button.AddComponent<ActionButton>();
            Part<Text>("Label", button.transform);
            Part<Image>("Icon", button.transform);
        }

        root.SetActive(true);
        player = MakePlayer();
        camera = Child("Camera", player.transform);
        camera.AddComponent<FPCamera>();
        // The frame runs only after the player and camera exist, so it sees the finished scene.
        Frames(1);
    }

    static EqupmentFrame Frame(string name, Transform parent, WearTypes type)
    {
        EqupmentFrame frame = Part<EqupmentFrame>(name, parent);
        EngineHost.SetField(frame, "wearType", type);
        return frame;
    }

    /// <summary>
    /// An item whose icon and pickup prefabs are registered, as a new inventory icon.
    /// </summary>
    protected static IconItem Icon(BaseItem item)
    {
        GameObject prefab = Prefab(item.IconPath);
        // The icon's sprite is named after the item, so the item an icon prefab belongs to can be
        // read from its sprite name.
        prefab.AddComponent<Image>().sprite = new Sprite { name = item.Name };
        prefab.AddComponent<Button>();
        Prefab(item.PickUpPath);
        return Inventory.Instance.CreateIcon(item, false);
    }

    static GameObject Prefab(string assetPath)
    {
        GameObject prefab = new GameObject(assetPath);
        // Strips "Assets/Resources/" (17 characters) and ".prefab" (7), together 24:
        // "Assets/Resources/Prefabs/Icons/Antirad.prefab" becomes the key "Prefabs/Icons/Antirad".
        // A path without that prefix and suffix gives a wrong key, or an exception if it is
        // shorter than 24 characters.
        EngineHost.AddResource(assetPath.Substring(17, assetPath.Length - 24), prefab);
        return prefab;
    }

    protected static string Path(string kind, string name)
    {
        return "Assets/Resources/Prefabs/" + kind + "/" + name + ".prefab";
    }

    protected static AntiradinItem Antiradin(int count)
    {
        return new AntiradinItem("Antirad", "d", 0.5f, 10, ItemSize.Zero, Path("Icons", "Antirad"), Path("Pickups", "Antirad"), count, 25, WearTypes.QuickSelect, WearState.Inventory);
    }

    protected static WeaponItem Pistol(int rounds)
    {
        // The ammo shares CALIBER._9x21 with the pistol it is passed into. rounds fills the same
        // argument position that count fills for the other items.
        AmmoItem ammo = new AmmoItem("Rounds", "d", 0.01f, 1, ItemSize.Zero, Path("Icons", "Rounds"), Path("Pickups", "Rounds"), rounds, CALIBER._9x21, WearTypes.None, WearState.Inventory);
        return new WeaponItem("Pistol", "d", 1, 300, ItemSize.Zero, Path("Icons", "Pistol"), Path("Pickups", "Pistol"), "m", CALIBER._9x21, 15, 0.7f, 0.8f, 30, 5, WearTypes.RightHand | WearTypes.LeftHand, WearState.Inventory, ammo);
    }

    protected static GarbageItem Bolts(int count)
    {
        return new GarbageItem("Bolts", "d", 0.1f, 1, ItemSize.Zero, Path("Icons", "Bolts"), Path("Pickups", "Bolts"), count, WearTypes.None, WearState.Inventory);
    }
}
