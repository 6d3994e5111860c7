/// <summary>
/// Ammo calibers. Config.GetAmmoName gives each one's label.
/// </summary>
public enum CALIBER
{
    _0x223,
    _0x45,
    _12x76,
    _12x7x99,
    _12x70,
    _5x45x39,
    _5x56x45,
    _5x7x28,
    _7x62x51,
    _7x62x54,
    _7x62x39,
    _9x21,
    _9x18,
    _9x19,
    _9x39
}
