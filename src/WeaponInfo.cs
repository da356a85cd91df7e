/*
 * Holds one weapon's combat stats, ammo purchase terms and upgrade and unlock prices as plain
 * settable properties with no logic of their own. Because the class is a DataContract,
 * DataContractSerializer writes and reads only members marked DataMember, so a new property must
 * carry the attribute to be saved and loaded.
 */
using System.Runtime.Serialization;

/// <summary>
/// A weapon of the inventory. ID names its Resources prefab and the weapon instance in a mission.
/// </summary>
[DataContract]
public class WeaponInfo : BaseItem, IUpgradable, IUnlockable
{
    [DataMember] public bool IsMelee { get; set; }
    /// <summary>
    /// IsUpgradable is stored on its own rather than worked out from CurrentUpgradeRank and
    /// MaxUpgradeRank, and no setter here keeps the rank at or below the maximum.
    /// </summary>
    [DataMember] public bool IsUpgradable { get; set; }
    [DataMember] public int CurrentUpgradeRank { get; set; }
    [DataMember] public int MaxUpgradeRank { get; set; }
    [DataMember] public int UpgradePrice { get; set; }
    [DataMember] public double UpgradeMultiplier { get; set; }
    [DataMember] public int NextUpgradeRequiredLVL { get; set; }
    [DataMember] public int RequiredLevelAdd { get; set; }
    [DataMember] public int UnlockPriceCash { get; set; }
    [DataMember] public int UnlockPriceGold { get; set; }
    [DataMember] public int UnlockLVLRequired { get; set; }
    [DataMember] public int Damage { get; set; }
    [DataMember] public int Ammo { get; set; }
    [DataMember] public int AmmoBuyAmount { get; set; }
    [DataMember] public int AmmoBuyPrice { get; set; }
    [DataMember] public float ReloadTime { get; set; }
    [DataMember] public float ReloadAnimSpeed { get; set; }
    [DataMember] public float FireRate { get; set; }
    [DataMember] public float Accuracy { get; set; }
    [DataMember] public float Recoil { get; set; }
}
