using System;

/// <summary>
/// Where an item can be worn. Armor is the armour frame; ArmorSlot the special-item frames that
/// armour unlocks.
/// </summary>
[Flags]
public enum WearTypes
{
    None = 0,
    QuickSelect = 1,
    LeftHand = 2,
    RightHand = 4,
    Armor = 8,
    ArmorSlot = 16
}
