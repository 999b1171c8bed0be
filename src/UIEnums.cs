/*
 * Defines UI equipment slot kinds and combinable spell info flags.
 */
using UnityEngine;

[SerializeField]
public enum UIEquipmentType{
    None,
   Weapon_MainHand,
    Weapon_OffHand, // Only for shield not weapon
    Head,
    Necklace,
    Shoulders,
    Chest,
    Bracers,
    Gloves,
    Belt,
    Pants,
    Boots,
    Trinket
}

[System.Flags]
public enum UISpellInfo_Flags{
    /// <summary>
    /// Each flag is a separate bit, so values combine with bitwise OR.
    /// </summary>
    Passive = 1<<0,
    InstantCast = 1<<1,
    PowerCostInPct = 1<<2
}
