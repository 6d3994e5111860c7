/*
 * Tests armour slot items: a suit whose SlotsCount feature unlocks the armour slot frames, a
 * detector special item that is instantiated under the camera while worn, its heal and radiation
 * effects per second, and how it sums radiation zones from a threshold. The constructor builds one
 * SpecialItemHolder under a Holders manager. It registers a Detector prefab with zone, heal,
 * irradiate and reading-canvas components as a resource, and makes the suit icon. Each test wears
 * the suit before any detector, since the slots start locked and an ArmorSlot item cannot be put
 * on before.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpecialItemTests : GameScene
{
    readonly SpecialItemHolder holder;
    readonly IconItem suit;
    /// <summary>
    /// Every Image under the ArmorSlotsManager; the tests read each one's EqupmentFrame and sprite
    /// as the slot state.
    /// </summary>
    readonly Image[] slots;

    public SpecialItemTests()
    {
        GameObject holders = new GameObject("Holders");
        // The Holders object stays inactive while its manager and holder are added. Unity then
        // runs their Awake and OnEnable only at the SetActive(true) below, with both components
        // already present.
        holders.SetActive(false);
        holders.AddComponent<SpecialItemHoldersManager>();
        holder = Part<SpecialItemHolder>("Holder", holders.transform);
        holders.SetActive(true);

        GameObject prefab = new GameObject("Detector");
        prefab.AddComponent<ZoneDetector>();
        prefab.AddComponent<HealPlayerFeature>();
        prefab.AddComponent<IrradiatePlayerFeature>();
        GameObject canvas = Child("Canvas", prefab.transform);
        canvas.AddComponent<SpecialItemCanvas>();
        Part<Text>("Reading", canvas.transform).gameObject.AddComponent<DetectorText>();
        EngineHost.SetField(canvas.GetComponentInChildren<DetectorText>(), "randomnessChance", 1f);
        // Registered as the resource that a worn Detector item instantiates, so holder.CurrentItem
        // carries the ZoneDetector, the heal and irradiate features and the reading canvas.
        EngineHost.AddResource("Prefabs/Special/Detector", prefab);

        // The suit's SlotsCount feature is what unlocks the armour slots.
        List<ArmorFeature> features = new List<ArmorFeature> { new ArmorFeature { Type = ArmorFeature.TYPE.SlotsCount, Power = 2 } };
        suit = Icon(new ArmorItem("Suit", "d", 8, 900, ItemSize.Zero, Path("Icons", "Suit"), Path("Pickups", "Suit"), features, WearTypes.Armor, WearState.Inventory));
        slots = equpment.GetComponentInChildren<ArmorSlotsManager>().GetComponentsInChildren<Image>();
    }

    /// <summary>
    /// The info string carries the item's key=value settings, one per line, such as heal, radiation
    /// and radiationThreshold.
    /// </summary>
    IconItem Detector(string info)
    {
        return Icon(new SpecialItem("Detector", "d", 1, 500, ItemSize.Zero, Path("Icons", "Detector"), Path("Pickups", "Detector"), info, Path("Special", "Detector"), WearTypes.ArmorSlot, WearState.Inventory));
    }

    DamageZone Zone(float power, DamageInfo.DamageType type)
    {
        GameObject go = new GameObject("Zone");
        go.AddComponent<BoxCollider>();
        DamageZone zone = go.AddComponent<DamageZone>();
        EngineHost.SetField(zone, "power", power);
        EngineHost.SetField(zone, "damageType", type);
        return zone;
    }

    [Fact]
    public void ArmourUnlocksSlotsAndLockedSlotsSendTheirItemBack()
    {
        Assert.All(slots, x => Assert.False(x.GetComponent<EqupmentFrame>().enabled));
        Assert.False(equpment.CanPutOn(WearTypes.ArmorSlot));
        equpment.AddItem(suit);
        Assert.All(slots, x => Assert.True(x.GetComponent<EqupmentFrame>().enabled));

        IconItem detector = Detector("radiationThreshold=0");
        equpment.AddItem(detector);
        Assert.Equal(WearState.Player, detector.Item.wearState);
        ArmorSlotsManager manager = equpment.GetComponentInChildren<ArmorSlotsManager>();
        // Disabling and re-enabling the manager must not drop the detector that is already worn.
        manager.enabled = false;
        manager.enabled = true;
        Assert.Equal(WearState.Player, detector.Item.wearState);
        Sprite unlocked = slots[1].sprite;
        // Taking the suit off locks the slots again: the slot sprite changes, the frames turn off
        // and the detector goes back into the inventory.
        equpment.RemoveItem(suit, () => Inventory.Instance.UpdateIconPosition(suit));
        Assert.NotSame(unlocked, slots[1].sprite);
        Assert.All(slots, x => Assert.False(x.GetComponent<EqupmentFrame>().enabled));
        Assert.Equal(WearState.Inventory, detector.Item.wearState);
        Assert.Contains(detector, Inventory.Instance.Icons);
    }

    [Fact]
    public void AWornSpecialItemIsCreatedUnderTheCameraUntilTakenOff()
    {
        equpment.AddItem(suit);
        IconItem detector = Detector("radiationThreshold=0");
        equpment.AddItem(detector);
        GameObject worn = holder.CurrentItem;
        Assert.Same(camera.transform, worn.transform.parent);
        Assert.Same(detector, holder.ItemTemplate);
        SpecialItemCanvas canvas = Object.FindObjectOfType<SpecialItemCanvas>();
        // The reading canvas is expected at the scene root rather than under the worn item.
        Assert.Null(canvas.transform.parent);

        equpment.AddItem(Detector("radiationThreshold=0"));
        // Only one SpecialItemHolder exists, so a second worn detector finds no holder and logs
        // this error.
        Assert.Single(errors, "No free special item slot");

        equpment.RemoveItem(detector, null);
        // Destroy takes effect at the end of the frame; after it, Unity's == null reports the worn
        // object and its canvas as destroyed.
        Frames(1);
        Assert.True(worn == null);
        Assert.True(canvas == null);
        Assert.True(holder.IsFree);
    }

    [Fact]
    public void ArtefactsHealAndIrradiateThePlayerPerSecond()
    {
        equpment.AddItem(suit);
        player.DamageHandler.Damage(new DamageInfo(50, null, DamageInfo.DamageType.Heat));
        equpment.AddItem(Detector("heal=4\nradiation=10\nradiationThreshold=0"));
        // Four frames of 0.25 s make one second: heal=4 raises the damaged health from 50 to 54,
        // and radiation=10 adds a dose of 10 that is read back from the save.
        Frames(4, 0.25f);
        Assert.Equal(54, player.DamageHandler.Health, 3);
        EventManager.Instance.OnSaveGame();
        Assert.Equal(10, PlayerSaveManager.LoadSave<float>("radiation"), 3);
    }

    [Fact]
    public void TheDetectorSumsMatchingZonesFromItsThreshold()
    {
        equpment.AddItem(suit);
        equpment.AddItem(Detector("radiationThreshold=5"));
        ZoneDetector detector = holder.CurrentItem.GetComponent<ZoneDetector>();
        List<float> levels = new List<float>();
        List<float> scaled = new List<float>();
        detector.OnLevelChanged.AddListener(levels.Add);
        AmountChangeEvent change = new AmountChangeEvent();
        FloatEvent onChanged = new FloatEvent();
        onChanged.AddListener(scaled.Add);
        EngineHost.SetField(change, "maxValue", 1f);
        EngineHost.SetField(change, "onChanged", onChanged);
        EngineHost.SetField(detector, "onChanged", new List<AmountChangeEvent> { change });

        // With threshold 5, the 40 and 5 radiation zones count while the 3 radiation and 20
        // chemical zones do not, so the level goes 40, then 40 + 5 = 45; with maxValue 1 the
        // scaled event gets 0.4 and 0.45.
        foreach (DamageZone zone in new[] { Zone(40, DamageInfo.DamageType.Radiation), Zone(3, DamageInfo.DamageType.Radiation), Zone(20, DamageInfo.DamageType.Chemical), Zone(5, DamageInfo.DamageType.Radiation) })
        {
            detector.gameObject.SendMessage("OnTriggerEnter", zone.GetComponent<Collider>());
        }
        Assert.Equal(new[] { 40f, 45 }, levels);
        Assert.Equal(new[] { 0.4f, 0.45f }, scaled);

        // After six seconds of frames the reading text is expected to settle on 45.0.
        Frames(60, 0.1f);
        Assert.Equal("45.0", Object.FindObjectOfType<DetectorText>().GetComponent<Text>().text);
        // Leaving the first zone found is expected to bring the level to 5, with the 40 zone
        // dropping out of the 45.
        detector.OnTriggerExit(Object.FindObjectsOfType<DamageZone>()[0].GetComponent<Collider>());
        Assert.Equal(5, levels.Last());
    }
}
