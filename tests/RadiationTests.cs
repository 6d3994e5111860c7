/*
 * Tests the player's radiation handling: clamping the dose, colouring and blinking the skin image,
 * damage over time at the yellow and red levels, the Geiger and panting sounds, saving and loading
 * the dose, and damage zones. Each test gets a fresh player from MakePlayer, in which yellow hurts
 * by 5 and red by 10 each second. The dose is only read back through the save path, in SavedDose.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class RadiationTests : SceneTest
{
    readonly Player player;
    readonly RadiationHandler radiation;
    readonly Image skin;

    /// <summary>
    /// One frame runs after building so the components finish their startup before any test acts on
    /// them.
    /// </summary>
    public RadiationTests()
    {
        player = MakePlayer();
        radiation = player.RadiationHandler;
        skin = player.GetComponentInChildren<Image>();
        Frames(1);
    }

    /// <summary>
    /// The dose is not read directly. Raising the save event writes it under "radiation", and the
    /// test then reads that saved value.
    /// </summary>
    float SavedDose()
    {
        EventManager.Instance.OnSaveGame();
        return PlayerSaveManager.LoadSave<float>("radiation");
    }

    /// <summary>
    /// Null means the skin must be hidden. Only RGB is compared, because alpha changes while the
    /// skin blinks in a field.
    /// </summary>
    void AssertSkin(Color? color)
    {
        Assert.Equal(color != null, skin.gameObject.activeSelf);
        if (color != null)
        {
            Assert.Equal((color.Value.r, color.Value.g, color.Value.b), (skin.color.r, skin.color.g, skin.color.b));
        }
    }

    [Fact]
    public void DoseClampsAndColoursTheSkinByLevel()
    {
        AssertSkin(null);
        radiation.Irradiate(30);
        AssertSkin(Color.green);
        radiation.Irradiate(0.5f);
        AssertSkin(Color.yellow);
        radiation.Irradiate(39.5f);
        AssertSkin(Color.yellow);
        radiation.Irradiate(1);
        AssertSkin(Color.red);
        radiation.Irradiate(500);
        Assert.Equal(100, SavedDose());

        radiation.Deradiate(50);
        AssertSkin(Color.yellow);
        radiation.Deradiate(40);
        AssertSkin(Color.green);
        radiation.Deradiate(100);
        AssertSkin(null);
        radiation.Irradiate(-5);
        Assert.Equal(0, SavedDose());
        Assert.Empty(errors);
    }

    [Fact]
    public void YellowAndRedHurtEveryDelayUntilTheDoseFalls()
    {
        FPPlayerDamageHandler health = player.DamageHandler;
        // Reaching yellow hurts at once, taking health from 100 to 95. Four 0.25 s frames make one
        // second, which brings another 5 and leaves 90.
        radiation.Irradiate(50);
        Assert.Equal(95, health.Health);
        Frames(4, 0.25f);
        Assert.Equal(90, health.Health);

        // At 80 the dose is red. Over the next second health falls by 10, from 90 to 80.
        radiation.Irradiate(30);
        Frames(4, 0.25f);
        Assert.Equal(80, health.Health);

        // Once the dose is 0, two more seconds cause no damage.
        radiation.Deradiate(100);
        Frames(8, 0.25f);
        Assert.Equal(80, health.Health);
    }

    [Fact]
    public void InAFieldTheSkinBlinksAndTheGeigerSounds()
    {
        AudioSource geiger = radiation.GetComponent<AudioSource>();
        radiation.Irradiate(10);
        // Entering twice and then leaving once must keep the blinking, so field entries are
        // counted rather than toggled.
        radiation.OnEnterRadiationField();
        radiation.OnEnterRadiationField();
        Assert.True(geiger.isPlaying);
        Frames(3, 0.25f);
        Assert.True(skin.color.a < 1);

        radiation.OnExitRadiationField();
        Assert.True(skin.color.a < 1);
        // The second exit sets alpha back to 1, and it stays there.
        radiation.OnExitRadiationField();
        Assert.Equal(1, skin.color.a);
        Frames(4, 0.25f);
        Assert.Equal(1, skin.color.a);
        // The Geiger clip lasts 0.5 s, and within a second of the last exit it is no longer
        // playing.
        Assert.False(geiger.isPlaying);
    }

    [Fact]
    public void DoseIsSavedAndLoadedAndTheOptionsMenuHidesTheSkin()
    {
        radiation.Irradiate(40);
        Assert.Equal(40, SavedDose());

        radiation.OnEnterRadiationField();
        // Writes 80 in place of the saved 40. The reload event reads it back, giving red, and a
        // second later the field's Geiger sound is silent.
        PlayerSaveManager.AddSave("radiation", 80f);
        EventManager.Instance.OnLevelReloadEnd();
        AssertSkin(Color.red);
        Frames(4, 0.25f);
        Assert.False(radiation.GetComponent<AudioSource>().isPlaying);

        // Opening the options menu hides the skin, and closing it shows the skin again with its
        // last colour.
        UIManager.Instance.OnOpenOptionsMenu(true);
        Assert.False(skin.gameObject.activeSelf);
        UIManager.Instance.OnOpenOptionsMenu(false);
        AssertSkin(Color.red);
    }

    [Fact]
    public void PantsUnderAFifthOfHealthAndADeadPlayerTakesNoDose()
    {
        // Health starts at 100. Losing 79 leaves 21, which is not yet below a fifth of the
        // maximum. Losing 2 more leaves 19, and the panting starts.
        AudioSource pant = radiation.transform.GetChild(0).GetComponent<AudioSource>();
        player.DamageHandler.Damage(new DamageInfo(79, null, DamageInfo.DamageType.Heat));
        Frames(1);
        Assert.False(pant.isPlaying);
        player.DamageHandler.Damage(new DamageInfo(2, null, DamageInfo.DamageType.Heat));
        Frames(1);
        Assert.True(pant.isPlaying);

        // A further 50 kills the player. Panting stops, and a dead player gains no dose.
        player.DamageHandler.Damage(new DamageInfo(50, null, DamageInfo.DamageType.Heat));
        Assert.True(player.FPPlayer.Dead.Active);
        Frames(1);
        Assert.False(pant.isPlaying);
        radiation.Irradiate(50);
        Assert.Equal(0, SavedDose());
    }

    /// <summary>
    /// Builds a zone with power 4, injuryTime 0.5 and damage 2. It is given one frame so it is
    /// running before the trigger messages are sent.
    /// </summary>
    DamageZone Zone(DamageInfo.DamageType type, UnityEvent onHas = null, UnityEvent onNone = null, UnityEvent onDamage = null)
    {
        GameObject go = new GameObject("Zone");
        go.AddComponent<BoxCollider>();
        DamageZone zone = go.AddComponent<DamageZone>();
        EngineHost.SetField(zone, "power", 4f);
        EngineHost.SetField(zone, "injuryTime", 0.5f);
        EngineHost.SetField(zone, "damage", 2f);
        EngineHost.SetField(zone, "damageType", type);
        EngineHost.SetField(zone, "onHasPlayers", onHas ?? new UnityEvent());
        EngineHost.SetField(zone, "onNoPlayers", onNone ?? new UnityEvent());
        EngineHost.SetField(zone, "onDamage", onDamage ?? new UnityEvent());
        Frames(1);
        return zone;
    }

    [Fact]
    public void AZoneIrradiatesAndHurtsThePlayerInsideEveryInjuryTime()
    {
        string heard = "";
        UnityEvent onHas = new UnityEvent();
        onHas.AddListener(() => heard += "has ");
        UnityEvent onNone = new UnityEvent();
        onNone.AddListener(() => heard += "none ");
        UnityEvent onDamage = new UnityEvent();
        onDamage.AddListener(() => heard += "hit ");
        DamageZone zone = Zone(DamageInfo.DamageType.Radiation, onHas, onNone, onDamage);
        Collider body = player.GetComponent<Collider>();

        // SendMessage calls the zone's trigger handler as if the player's collider had entered it,
        // so no physics step is needed.
        zone.gameObject.SendMessage("OnTriggerEnter", body);
        Assert.True(radiation.GetComponent<AudioSource>().isPlaying);
        // Two 0.25 s frames make one injuryTime of 0.5, so one hit lands: health 99 and a green
        // skin.
        Frames(2, 0.25f);
        Assert.Equal(99, player.DamageHandler.Health);
        AssertSkin(Color.green);
        Frames(2, 0.25f);
        // The player entering raises onHasPlayers once, and each injury interval raises onDamage
        // once.
        Assert.Equal("has hit hit ", heard);

        zone.gameObject.SendMessage("OnTriggerExit", body);
        Frames(4, 0.25f);
        // After the exit only onNoPlayers fires, and no third hit comes. The two hits leave health
        // at 98 and a saved dose of 4.
        Assert.Equal("has hit hit none ", heard);
        Assert.Equal(98, player.DamageHandler.Health);
        Assert.Equal(4, SavedDose());
    }

    [Fact]
    public void AChemicalZonePoisonsOnlyAPlayersSolidCollider()
    {
        DamageZone zone = Zone(DamageInfo.DamageType.Chemical);
        Collider body = player.GetComponent<Collider>();
        // The zone ignores a trigger collider and a solid collider on layer 0, so half a second
        // passes with toxicity still at 0.
        body.isTrigger = true;
        zone.gameObject.SendMessage("OnTriggerEnter", body);
        player.gameObject.layer = 0;
        body.isTrigger = false;
        zone.gameObject.SendMessage("OnTriggerEnter", body);
        Frames(2, 0.25f);
        Assert.Equal(0, player.ToxicityHandler.Toxicity);

        // Layer 30 is the player layer set in MakePlayer. The solid collider is poisoned 2 per
        // injury interval and takes no dose.
        player.gameObject.layer = 30;
        zone.gameObject.SendMessage("OnTriggerEnter", body);
        Frames(2, 0.25f);
        Assert.Equal(2, player.ToxicityHandler.Toxicity);
        Assert.Equal(0, SavedDose());

        // After death a full second passes with toxicity still at 2.
        player.DamageHandler.Damage(new DamageInfo(99, null, DamageInfo.DamageType.Heat));
        Assert.True(player.FPPlayer.Dead.Active);
        Frames(4, 0.25f);
        Assert.Equal(2, player.ToxicityHandler.Toxicity);
    }
}
