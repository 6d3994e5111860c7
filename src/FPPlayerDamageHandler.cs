/*
 * Tracks the player's health between 0 and maxHealth, and marks FPPlayer dead when damage brings
 * it to 0.
 */
using UnityEngine;

/// <summary>
/// The player's health. Health reaching 0 makes the player dead.
/// </summary>
public class FPPlayerDamageHandler : MonoBehaviour
{
    [SerializeField]
    private float maxHealth = 100;

    private float health;

    public float Health
    {
        get { return health; }
    }

    public float MaxHealth
    {
        get { return maxHealth; }
    }

    void Awake()
    {
        // Health is 0 until Awake fills it to maxHealth.
        health = maxHealth;
    }

    public void Damage(DamageInfo info)
    {
        // With 3 health and 5 damage, health is clamped to 0, which sets Dead.
        health = Mathf.Max(health - info.Damage, 0);
        if (health == 0)
        {
            transform.root.GetComponentInChildren<FPPlayer>().Dead.Active = true;
        }
    }

    public void Heal(float amount)
    {
        // Healing never goes past maxHealth.
        health = Mathf.Min(health + amount, maxHealth);
    }
}
