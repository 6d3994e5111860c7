/*
 * Tracks the player's radiation dose, kept between 0 and maxDose, and shows it through a coloured
 * skin image, sounds and periodic damage. Each change to the dose goes through UpdateState, which
 * maps it to None, Green, Yellow or Red and runs the matching entry of a transition table. That
 * entry swaps the colour, starts or stops blinking, and starts or stops the Damage coroutine.
 * DamageZone calls Irradiate and the enter and exit methods, while antiradin items and Deradiate
 * lower the dose. The dose is saved under "radiation" on save events and restored at start and
 * after a level reload.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The required AudioSource is the one PlaySound uses for radiation clips.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class RadiationHandler : MonoBehaviour
{
    [SerializeField]
    float maxDose = 100;

    [SerializeField]
    AudioClip[] radiationSound;

    [SerializeField]
    ColorTransition.DamageData yellowStateDamage;

    [SerializeField]
    ColorTransition.DamageData redStateDamage;

    [SerializeField]
    Image skin;

    const string saveName = "radiation";

    /// <summary>
    /// Holds the dose at the last save; Reset rolls back to it, and Load uses it when no saved key
    /// exists.
    /// </summary>
    float previousSaveRadiation;

    Player m_player;
    AudioSource m_source;
    /// <summary>
    /// Set when entering Yellow or Red, and read by Damage on every loop.
    /// </summary>
    ColorTransition.DamageData m_damage;
    ColorTransition.State state = ColorTransition.State.None;

    float accumulatedRadiation;

    /// <summary>
    /// Both levels are set in Awake. With maxDose 100, a dose up to 30 is Green, up to 70 is
    /// Yellow, and anything above is Red.
    /// </summary>
    float greenLevel;
    float yellowLevel;

    /// <summary>
    /// Counts overlapping radiation fields the player is inside, so leaving one of two fields keeps
    /// the effects running.
    /// </summary>
    int radiationTriggerCount = 0;
    bool inRadiationField = false;

    /// <summary>
    /// Keyed by (from, to) state pairs, so lookup depends on Transition comparing by value.
    /// </summary>
    Dictionary<ColorTransition.Transition, System.Action> transitionTable = new Dictionary<ColorTransition.Transition, System.Action>();

    // pantSource and sound
    AudioSource pantSource;

    void Awake()
    {
        // A separate child AudioSource lets the pant sound loop without cutting off radiation
        // one-shots on m_source.
        GameObject go = new GameObject("Pant");
        go.transform.SetParent(transform);
        pantSource = go.AddComponent<AudioSource>();
        pantSource.playOnAwake = false;
        // The clip may be null; PlayPantSound checks for that before playing.
        pantSource.clip = AudioManager.Instance.GetClip("pant");

        m_source = GetComponent<AudioSource>();
        // The Player is looked up on the root object, so this handler can sit on a child.
        m_player = transform.root.GetComponent<Player>();
        greenLevel = maxDose * 0.3f;
        yellowLevel = maxDose * 0.7f;

        transitionTable.Add(new ColorTransition.Transition(ColorTransition.State.None, ColorTransition.State.Green), NoneToGreen);
        transitionTable.Add(new ColorTransition.Transition(ColorTransition.State.None, ColorTransition.State.Yellow), NoneToYellow);
        transitionTable.Add(new ColorTransition.Transition(ColorTransition.State.None, ColorTransition.State.Red), NoneToRed);

        transitionTable.Add(new ColorTransition.Transition(ColorTransition.State.Green, ColorTransition.State.None), GreenToNone);
        transitionTable.Add(new ColorTransition.Transition(ColorTransition.State.Green, ColorTransition.State.Yellow), GreenToYellow);
        transitionTable.Add(new ColorTransition.Transition(ColorTransition.State.Green, ColorTransition.State.Red), GreenToRed);

        transitionTable.Add(new ColorTransition.Transition(ColorTransition.State.Yellow, ColorTransition.State.None), YellowToNone);
        transitionTable.Add(new ColorTransition.Transition(ColorTransition.State.Yellow, ColorTransition.State.Green), YellowToGreen);
        transitionTable.Add(new ColorTransition.Transition(ColorTransition.State.Yellow, ColorTransition.State.Red), YellowToRed);

        transitionTable.Add(new ColorTransition.Transition(ColorTransition.State.Red, ColorTransition.State.None), RedToNone);
        transitionTable.Add(new ColorTransition.Transition(ColorTransition.State.Red, ColorTransition.State.Green), RedToGreen);
        transitionTable.Add(new ColorTransition.Transition(ColorTransition.State.Red, ColorTransition.State.Yellow), RedToYellow);
    }

    void OnEnable()
    {
        // Each subscription here is undone in OnDisable, so a disabled handler receives no events.
        EventManager.Instance.OnUseItem += OnGetAntiradin;
        EventManager.Instance.OnLevelReloadEnd += Load;
        UIManager.Instance.OnOpenOptionsMenu += HideSkin;
        EventManager.Instance.OnSaveGame += Save;
    }

    void Start()
    {
        // The skin stays hidden until UpdateState picks a coloured state.
        if (skin.gameObject.activeSelf)
        {
            skin.gameObject.SetActive(false);
        }
        // Load ends in UpdateState, so this second call changes nothing unless the state moved in
        // between.
        Load();
        UpdateState();
    }

    void Update()
    {
        PlayPantSound();
    }

    void OnDisable()
    {
        EventManager.Instance.OnUseItem -= OnGetAntiradin;
        EventManager.Instance.OnLevelReloadEnd -= Load;
        UIManager.Instance.OnOpenOptionsMenu -= HideSkin;
        EventManager.Instance.OnSaveGame -= Save;
    }

    void Save()
    {
        PlayerSaveManager.AddSave(saveName, accumulatedRadiation);
        // Later calls to Reset and Load fall back to this value.
        previousSaveRadiation = accumulatedRadiation;
    }

    void Load()
    {
        // Reset clears field tracking first, so after a reload the player counts as outside all
        // fields until a zone's trigger fires again.
        Reset();

        if (PlayerSaveManager.HasKey(saveName))
        {
            accumulatedRadiation = PlayerSaveManager.LoadSave<float>(saveName);
        }
        else
        {
            accumulatedRadiation = previousSaveRadiation;
        }

        UpdateState();
    }

    void HideSkin(bool enable)
    {
        // True hides the skin while the options menu opens; false shows it again only if a colour
        // state is active.
        if (enable)
        {
            if (skin.gameObject.activeSelf)
            {
                skin.gameObject.SetActive(false);
            }
        }
        else
        {
            if (state != ColorTransition.State.None)
            {
                skin.gameObject.SetActive(true);
            }
        }
    }

    void Resume()
    {
        accumulatedRadiation = 0;
        UpdateState();

        if (inRadiationField)
        {
            StartCoroutine("PlaySound");
        }
    }

    void Reset()
    {
        // Leaving the field on reload stops its blink and sound, with the skin left opaque.
        StopCoroutine("Blink");
        StopCoroutine("PlaySound");
        Color color = skin.color;
        color.a = 1;
        skin.color = color;

        // The dose rolls back to the last saved value.
        accumulatedRadiation = previousSaveRadiation;
        radiationTriggerCount = 0;
        inRadiationField = false;

        UpdateState();
    }

    public void Irradiate(float value)
    {
        // Dead players gain no dose.
        if (m_player.FPPlayer.Dead.Active)
        {
            return;
        }

        accumulatedRadiation += value;
        // Example: with maxDose 100, a dose of 95 plus 10 becomes 100, and a negative value cannot
        // push the dose below 0.
        accumulatedRadiation = Mathf.Clamp(accumulatedRadiation, 0, maxDose);

        UpdateState();
    }

    public void OnEnterRadiationField()
    {
        ++radiationTriggerCount;

        // Only the first field entered starts the effects; further entries only raise the count.
        if (radiationTriggerCount > 0 && !inRadiationField)
        {
            inRadiationField = true;

            // Blinking starts only when a colour is visible.
            if (state != ColorTransition.State.None)
            {
                StartCoroutine("Blink");
            }

            StartCoroutine("PlaySound");
        }
    }

    public void OnExitRadiationField()
    {
        // Exits while not marked inside a field, such as one after a Reset, are ignored so the
        // count stays at zero.
        if (!inRadiationField)
        {
            return;
        }

        --radiationTriggerCount;

        if (radiationTriggerCount <= 0 && inRadiationField)
        {
            inRadiationField = false;

            StopCoroutine("Blink");

            if (state != ColorTransition.State.None)
            {
                // Alpha is restored to 1 so the stopped blink does not leave the skin
                // half-transparent.
                Color color = skin.color;
                color.a = 1;
                skin.color = color;
            }

            StopCoroutine("PlaySound");
        }
    }

    public void OnGetAntiradin(IconItem icon)
    {
        // Example: a dose of 20 and AntiRadiation of 30 give 0, so the state goes to None. Items
        // that are not AntiradinItem do nothing.
        if (accumulatedRadiation != 0)
        {
            AntiradinItem antiItem = icon.Item as AntiradinItem;
            if (antiItem != null)
            {
                accumulatedRadiation -= antiItem.AntiRadiation;
                if (accumulatedRadiation < 0)
                {
                    accumulatedRadiation = 0;
                }
                UpdateState();
            }
        }
    }

    /// <summary>
    /// This works like OnGetAntiradin, with a plain amount instead of an item.
    /// </summary>
    public void Deradiate(float amount)
    {
        if(accumulatedRadiation != 0)
        {
            accumulatedRadiation -= amount;
            if(accumulatedRadiation < 0)
            {
                accumulatedRadiation = 0;
            }
            UpdateState();
        }
    }

    #region States
    /// <summary>
    /// Transitions out of None make the skin visible. Those into Yellow or Red also set m_damage
    /// and start Damage.
    /// </summary>
    void NoneToGreen()
    {
        if (!skin.gameObject.activeSelf)
        {
            skin.gameObject.SetActive(true);
        }
        skin.color = Color.green;

        if (inRadiationField)
        {
            StartCoroutine("Blink");
        }
    }

    void NoneToYellow()
    {
        if (!skin.gameObject.activeSelf)
        {
            skin.gameObject.SetActive(true);
        }
        skin.color = Color.yellow;
        m_damage = yellowStateDamage;

        if (inRadiationField)
        {
            StartCoroutine("Blink");
        }

        StartCoroutine("Damage");
    }

    void NoneToRed()
    {
        if (!skin.gameObject.activeSelf)
        {
            skin.gameObject.SetActive(true);
        }
        skin.color = Color.red;
        m_damage = redStateDamage;

        if (inRadiationField)
        {
            StartCoroutine("Blink");
        }

        StartCoroutine("Damage");
    }

    void GreenToNone()
    {
        if (skin.gameObject.activeSelf)
        {
            skin.gameObject.SetActive(false);
        }

        if (inRadiationField)
        {
            StopCoroutine("Blink");
        }
    }

    /// <summary>
    /// Blink keeps a copy of the colour it started with, so it has to be restarted after a colour
    /// change or it would keep painting the old colour.
    /// </summary>
    void GreenToYellow()
    {
        m_damage = yellowStateDamage;

        if (inRadiationField)
        {
            StopCoroutine("Blink");
            skin.color = Color.yellow;
            StartCoroutine("Blink");
        }
        else
        {
            skin.color = Color.yellow;
        }

        StartCoroutine("Damage");
    }

    void GreenToRed()
    {
        m_damage = redStateDamage;

        if (inRadiationField)
        {
            StopCoroutine("Blink");
            skin.color = Color.red;
            StartCoroutine("Blink");
        }
        else
        {
            skin.color = Color.red;
        }

        StartCoroutine("Damage");
    }

    void YellowToNone()
    {
        if (skin.gameObject.activeSelf)
        {
            skin.gameObject.SetActive(false);
        }

        if (inRadiationField)
        {
            StopCoroutine("Blink");
        }

        StopCoroutine("Damage");
    }

    void YellowToGreen()
    {
        if (inRadiationField)
        {
            StopCoroutine("Blink");
            skin.color = Color.green;
            StartCoroutine("Blink");
        }
        else
        {
            skin.color = Color.green;
        }

        StopCoroutine("Damage");
    }

    /// <summary>
    /// Damage is already running from Yellow; switching m_damage makes its next hit use red values.
    /// </summary>
    void YellowToRed()
    {
        m_damage = redStateDamage;
        if (inRadiationField)
        {
            StopCoroutine("Blink");
            skin.color = Color.red;
            StartCoroutine("Blink");
        }
        else
        {
            skin.color = Color.red;
        }
    }

    void RedToNone()
    {
        if (skin.gameObject.activeSelf)
        {
            skin.gameObject.SetActive(false);
        }

        if (inRadiationField)
        {
            StopCoroutine("Blink");
        }

        StopCoroutine("Damage");
    }

    void RedToGreen()
    {
        if (inRadiationField)
        {
            StopCoroutine("Blink");
            skin.color = Color.green;
            StartCoroutine("Blink");
        }
        else
        {
            skin.color = Color.green;
        }

        StopCoroutine("Damage");
    }

    void RedToYellow()
    {
        if (inRadiationField)
        {
            StopCoroutine("Blink");
            skin.color = Color.yellow;
            StartCoroutine("Blink");
        }
        else
        {
            skin.color = Color.yellow;
        }
        m_damage = yellowStateDamage;
    }

    void UpdateState()
    {
        ColorTransition.State nextState = ColorTransition.State.None;

        // Only an exact zero is None; any positive dose, however small, is at least Green.
        if (accumulatedRadiation == 0)
        {
            nextState = ColorTransition.State.None;
        }
        else if (accumulatedRadiation <= greenLevel)
        {
            nextState = ColorTransition.State.Green;
        }
        else if (accumulatedRadiation <= yellowLevel)
        {
            nextState = ColorTransition.State.Yellow;
        }
        else
        {
            nextState = ColorTransition.State.Red;
        }

        // When the state is unchanged nothing runs, so calling UpdateState repeatedly is harmless.
        if (state != nextState)
        {
            ColorTransition.Transition transition = new ColorTransition.Transition(state, nextState);

            System.Action action = null;
            if (transitionTable.TryGetValue(transition, out action))
            {
                action();
                state = nextState;
            }
            else
            {
                // The table holds all twelve pairs of distinct states. A missing pair would be
                // logged and the state left unchanged.
                Debug.LogError(transition);
            }
        }
    }
    #endregion

    #region Coroutines
    IEnumerator Blink()
    {
        // The colour is copied once here, so the RGB channels stay fixed for the life of this
        // coroutine.
        Color m_color = skin.color;

        float speed = 0.5f;

        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        while (true)
        {
            // Each pass fades toward the opposite alpha at 0.5 per second, so each half of a blink
            // takes about two seconds.
            float alpha = skin.color.a == 1 ? 0 : 1;

            if (skin.color.a == 1)
            {
                while (skin.color.a > alpha)
                {
                    m_color.a -= Time.deltaTime * speed;

                    skin.color = m_color;

                    yield return wait;
                }

                // Alpha snaps to an exact value because the last step overshoots, and the check on
                // alpha == 1 needs exactly 1.
                m_color.a = 0;

                skin.color = m_color;
            }
            else
            {
                while (skin.color.a < alpha)
                {
                    m_color.a += Time.deltaTime * speed;

                    skin.color = m_color;

                    yield return wait;
                }

                m_color.a = 1;

                skin.color = m_color;
            }
        }
    }

    /// <summary>
    /// The first hit lands as soon as Damage starts, then one hit follows per m_damage.delay. The
    /// loop ends if m_damage or the player is missing.
    /// </summary>
    IEnumerator Damage()
    {
        while (true)
        {
            if (m_damage != null && m_player != null)
            {
                m_player.DamageHandler.Damage(new DamageInfo(m_damage.damage, null, DamageInfo.DamageType.Radiation));
                yield return new WaitForSeconds(m_damage.delay);
            }
            else yield break;
        }
    }

    IEnumerator PlaySound()
    {
        int index = 0;
        while (true)
        {
            if (m_player.FPPlayer.Dead.Active)
            {
                // Once the player is dead, the sound loop ends and does not restart by itself.
                yield break;
            }
            index = Random.Range(0, radiationSound.Length);
            m_source.PlayOneShot(radiationSound[index]);
            // Waiting for the clip's length plays randomly picked clips back to back.
            yield return new WaitForSeconds(radiationSound[index].length);
        }
    }

    void PlayPantSound()
    {

        if (m_player.FPPlayer.Dead.Active)
        {
            if (pantSource.isPlaying)
            {
                pantSource.Stop();
            }
        }
        else
        {
            // This is checked every frame, so the pant restarts after it finishes for as long as
            // the percentage stays below 20.
            if (m_player.FPPlayer.GetPlayerHpPercent() < 20 && !pantSource.isPlaying && pantSource.clip != null)
            {
                pantSource.Play();
            }
        }
    }
    #endregion
}
