/*
 * Makes this object's collider a zone that hurts players standing in it. OnTriggerEnter and
 * OnTriggerExit keep a list of players, and the first entry starts UpdateZone. Every injuryTime
 * seconds, UpdateZone applies radiation or toxicity of power * injuryTime and health damage of
 * damage * injuryTime to each listed player, and it stops once the list is empty. Radiation zones
 * also tell each player's RadiationHandler about entry and exit. UnityEvents report when players
 * arrive, when the last one leaves, and each hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class DamageZone : MonoBehaviour
{
    /// <summary>
    /// Only non-trigger colliders on layer 30 that carry a Player component count as players.
    /// </summary>
    const int playerLayer = 30;

    [SerializeField]
    private float power = 1;

    [SerializeField]
    private float injuryTime = 1;

    [SerializeField]
    private float damage = 1;

    [SerializeField]
    private UnityEvent onHasPlayers;

    [SerializeField]
    private UnityEvent onNoPlayers;

    [SerializeField]
    private UnityEvent onDamage;

    [SerializeField]
    DamageInfo.DamageType damageType;

    List<Player> playerList = new List<Player>();
    bool active = false;

    public float Value
    {
        get { return power; }
    }

    public DamageInfo.DamageType DamageType => damageType;

    void Start()
    {
        // Forcing the collider to be a trigger is what makes OnTriggerEnter and OnTriggerExit
        // fire.
        GetComponent<Collider>().isTrigger = true;
        active = false;
    }

    void RemovePlayer(Player player)
    {
        playerList.Remove(player);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == playerLayer && !other.isTrigger)
        {
            Player player = other.GetComponent<Player>();

            if (player != null)
            {
                playerList.Add(player);
                
                if (damageType == DamageInfo.DamageType.Radiation)
                {
                    player.RadiationHandler.OnEnterRadiationField();
                }
                
                // UpdateZone sets active before its first yield, so a second entry during a
                // running loop cannot start another coroutine.
                if (!active)
                {
                    StartCoroutine(UpdateZone());
                }
                // onHasPlayers fires on every entry, not only the first.
                onHasPlayers.Invoke();
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == playerLayer && !other.isTrigger)
        {
            Player player = other.GetComponent<Player>();

            if (player != null)
            {
                playerList.Remove(player);

                // Dead players dropped inside UpdateZone never lead here, so they do not raise
                // onNoPlayers.
                if (playerList.Count == 0)
                {
                    onNoPlayers.Invoke();
                }
                
                if (damageType == DamageInfo.DamageType.Radiation)
                {
                    player.RadiationHandler.OnExitRadiationField();
                }
            }
        }
    }

    IEnumerator UpdateZone()
    {
        // One DamageInfo is reused for every hit, and only its Damage value is overwritten.
        DamageInfo damageObject = new DamageInfo(0, null, damageType);

        active = true;

        // injuryTime is read once per run, so changing it takes effect only on the next run.
        WaitForSeconds delay = new WaitForSeconds(injuryTime);
        while (playerList.Count > 0)
        {
            yield return delay;
            // When both values are zero, the tick does nothing but the loop keeps running.
            if (Mathf.Approximately(damage, 0) && Mathf.Approximately(power, 0))
                continue;

            for (int i = 0; i < playerList.Count; ++i)
            {
                if (playerList[i].FPPlayer.Dead.Active)
                {
                    playerList.RemoveAt(i);
                    // Stepping back keeps the index on the element that shifted into slot i.
                    --i;
                    continue;
                }

                if (damageType == DamageInfo.DamageType.Radiation)
                {
                    // Example: power 2 and injuryTime 0.5 give 1 per tick, which is 2 per second.
                    playerList[i].RadiationHandler.Irradiate(power * injuryTime);
                }
                else if(damageType == DamageInfo.DamageType.Chemical)
                {
                    playerList[i].ToxicityHandler.AddToxicity(power * injuryTime);
                }

                damageObject.Damage = damage * injuryTime;

                // onDamage fires once per damaged player per tick.
                if (damage > 0)
                {
                    playerList[i].DamageHandler.Damage(damageObject);
                    onDamage.Invoke();
                }    
            }
        }

        active = false;
    }
}
