/// <summary>
/// One hit: its amount, what caused it and its kind.
/// </summary>
public class DamageInfo
{
    public enum DamageType
    {
        Radiation,
        Chemical,
        Heat
    }

    public DamageInfo(float damage, UnityEngine.Object source, DamageType type)
    {
        Damage = damage;
        Source = source;
        Type = type;
    }

    public float Damage { get; set; }
    public UnityEngine.Object Source { get; private set; }
    public DamageType Type { get; private set; }
}
