/*
 * Registers placeholder sound clips and an icon prefab as resources, then builds the scene and
 * player objects while they are inactive and fills their private serialized fields by name through
 * EngineHost.SetField. Activation comes last, scene before player. The loop then runs 81 frames of
 * 0.1 s. At step 5 the player uses the pickup, at step 10 the zone is sent OnTriggerEnter with the
 * player's collider, and every tenth step prints the elapsed second, the skin colour and the
 * health.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for one scene: the player, the inventory UI with its popups, a pickup and
/// a radiation zone. The player picks the pickup up, then walks into the zone; once a second the
/// program prints what the screen shows.
/// </summary>
public static class Program
{
    /// <summary>
    /// The new object is parented before the component is added, so under an inactive parent the
    /// component starts inactive in the hierarchy.
    /// </summary>
    static T Add<T>(string name, Transform parent) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The length in samples is seconds times the 1000 Hz rate, on one channel: 0.5 s gives a clip
    /// of 500 samples.
    /// </summary>
    static void Sound(string name, float seconds)
    {
        // The "Sounds/" prefix matches the path AudioManager.GetClip loads from, and the path
        // loaded for the radiation sound below.
        EngineHost.AddResource("Sounds/" + name, AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false));
    }

    public static void Main()
    {
        // Blank placeholders for the art and sounds the scene uses.
        foreach (string name in new[] { "pant", "pickUpItem", "geiger" })
        {
            Sound(name, 0.5f);
        }
        // IconItem.Create takes this object through ObjectManager; its Button lets IconItem.Awake
        // hook up the click.
        GameObject icon = new GameObject("Antirad");
        icon.AddComponent<Image>().sprite = new Sprite();
        icon.AddComponent<Button>();
        EngineHost.AddResource("Prefabs/Icons/Antirad", icon);

        // The scene, built inactive so its serialized fields are set before Awake, as on loading.
        GameObject scene = new GameObject("Scene");
        scene.SetActive(false);
        Add<AudioManager>("Audio", scene.transform);
        PopUpHowMany howMany = Add<PopUpHowMany>("HowMany", scene.transform);
        // Each string must match a field name declared in PopUpHowMany.
        EngineHost.SetField(howMany, "m_slider", Add<Slider>("Slider", howMany.transform));
        EngineHost.SetField(howMany, "countLabel", Add<Text>("Count", howMany.transform));
        foreach (string field in new[] { "confirmButton", "selectAllButton", "closeButton" })
        {
            EngineHost.SetField(howMany, field, Add<Button>(field, howMany.transform));
        }
        EngineHost.SetField(howMany, "background", Add<RectTransform>("Background", howMany.transform));
        UIManager ui = Add<UIManager>("UI", scene.transform);
        EngineHost.SetField(ui, "howManyWindow", howMany);
        Add<Inventory>("Inventory", scene.transform);
        // DropBag.isActive tests for alpha exactly 1, so the bag starts hidden.
        Add<DropBag>("Bag", scene.transform).GetComponent<CanvasGroup>().alpha = 0;
        Equpment equpment = Add<Equpment>("Equpment", scene.transform);
        // Without a QuickSelect frame, Equpment.FreeFrame finds no slot for the antirad item.
        EngineHost.SetField(Add<EqupmentFrame>("Quick", equpment.transform), "wearType", WearTypes.QuickSelect);
        ActionPopUp popup = Add<ActionPopUp>("Popup", scene.transform);
        EngineHost.SetField(popup, "close", Add<Button>("Close", popup.transform));
        for (int i = 0; i < 6; i++)
        {
            Add<Button>("Button" + i, popup.transform).gameObject.AddComponent<ActionButton>();
        }

        // The player is a root object: its handlers find it as their transform's root.
        GameObject playerObject = new GameObject("Player");
        playerObject.SetActive(false);
        playerObject.layer = 30;
        // The same collider is passed as the trigger argument at step 10.
        Collider body = playerObject.AddComponent<BoxCollider>();
        Player player = playerObject.AddComponent<Player>();
        // FPPlayerDamageHandler finds FPPlayer through transform.root, so both must sit under the
        // player root.
        FPPlayerDamageHandler health = Add<FPPlayerDamageHandler>("Body", playerObject.transform);
        health.gameObject.AddComponent<FPPlayer>();
        health.gameObject.AddComponent<ToxicityHandler>();
        Image skin = Add<Image>("RadiationSkin", playerObject.transform);
        RadiationHandler radiation = Add<RadiationHandler>("Radiation", playerObject.transform);
        EngineHost.SetField(radiation, "skin", skin);
        // This load needs the "geiger" clip registered at the start of Main.
        EngineHost.SetField(radiation, "radiationSound", new[] { Resources.Load<AudioClip>("Sounds/geiger") });
        // The yellow state deals 2 damage every 1 s and the red state 5 every 1 s.
        EngineHost.SetField(radiation, "yellowStateDamage", new ColorTransition.DamageData { damage = 2, delay = 1 });
        EngineHost.SetField(radiation, "redStateDamage", new ColorTransition.DamageData { damage = 5, delay = 1 });

        DamageZone zone = Add<DamageZone>("RadiationZone", scene.transform);
        zone.gameObject.AddComponent<BoxCollider>();
        EngineHost.SetField(zone, "power", 10f);
        EngineHost.SetField(zone, "damage", 1f);
        EngineHost.SetField(zone, "damageType", DamageInfo.DamageType.Radiation);

        PickUpItem pickUp = Add<PickUpItem>("Antirad", scene.transform);
        pickUp.Initialize(new AntiradinItem("Antirad", "Lowers the dose", 0.1f, 50, ItemSize.Zero, "Assets/Resources/Prefabs/Icons/Antirad.prefab", "", 1, 20, WearTypes.QuickSelect, WearState.Inventory));
        scene.SetActive(true);
        playerObject.SetActive(true);

        const float frame = 0.1f;
        // Steps 0 to 80 inclusive make 81 frames. Steps 0, 10, …, 80 print nine lines, labelled 0
        // to 8 s.
        for (int step = 0; step <= 80; step++)
        {
            EngineHost.Frame(frame);
            if (step == 5)
            {
                // Concatenation runs left to right, so the count is read before PickUp runs,
                // giving the before and after counts.
                Console.WriteLine("The player picks up " + pickUp.GetName + "; inventory: " + Inventory.Instance.Icons.Count + " -> " + PickUp(pickUp, player));
            }
            if (step == 10)
            {
                Console.WriteLine("The player walks into the radiation zone.");
                // SendMessage calls OnTriggerEnter on each component of the zone object that has
                // it.
                zone.gameObject.SendMessage("OnTriggerEnter", body);
            }
            if (step % 10 == 0)
            {
                // Integer division turns step 30 into "3 s".
                Console.WriteLine(string.Format("{0,2} s  radiation skin: {1,-6}  health: {2}", step / 10, SkinState(skin), health.Health));
            }
        }
    }

    static int PickUp(PickUpItem pickUp, Player player)
    {
        pickUp.OnUse(player);
        return Inventory.Instance.Icons.Count;
    }

    /// <summary>
    /// The skin is read as none if inactive, green if red is 0, yellow if green is above 0.5, and
    /// red otherwise. For example, (1, 0.92, 0) reads as yellow.
    /// </summary>
    static string SkinState(Image skin)
    {
        if (!skin.gameObject.activeSelf)
        {
            return "none";
        }
        Color c = skin.color;
        return c.r == 0 ? "green" : c.g > 0.5f ? "yellow" : "red";
    }
}
