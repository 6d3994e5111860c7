using UnityEngine;

/// <summary>
/// The player's root. Its handlers are components of its children.
/// </summary>
public class Player : MonoBehaviour
{
    public RadiationHandler RadiationHandler
    {
        get { return GetComponentInChildren<RadiationHandler>(); }
    }

    public ToxicityHandler ToxicityHandler
    {
        get { return GetComponentInChildren<ToxicityHandler>(); }
    }

    public FPPlayerDamageHandler DamageHandler
    {
        get { return GetComponentInChildren<FPPlayerDamageHandler>(); }
    }

    public FPPlayer FPPlayer
    {
        get { return GetComponentInChildren<FPPlayer>(); }
    }

    /// <summary>
    /// Weapons worn in the equipment.
    /// </summary>
    public int WeaponCount
    {
        get { return Singleton<Equpment>.Instance.WeaponCount; }
    }
}
