/*
 * Inventory record of a pickup, saved as JSON through its DataMember properties by SaveManager's
 * DataContractJsonSerializer; the upgrade properties fulfil IUpgradable.
 */
using System.Runtime.Serialization;

/// <summary>
/// A consumable or boost of the inventory; OwnedAmount is how many the player holds.
/// </summary>
[DataContract]
public class PickupInfo : BaseItem, IUpgradable
{
    [DataMember] public PickupType Type { get; set; }
    [DataMember] public bool IsUpgradable { get; set; }
    [DataMember] public int CurrentUpgradeRank { get; set; }
    [DataMember] public int MaxUpgradeRank { get; set; }
    [DataMember] public int UpgradePrice { get; set; }
    [DataMember] public double UpgradeMultiplier { get; set; }
    [DataMember] public int NextUpgradeRequiredLVL { get; set; }
    [DataMember] public int RequiredLevelAdd { get; set; }
    [DataMember] public int Value { get; set; }
    [DataMember] public int PriceCash { get; set; }
    [DataMember] public int PriceGold { get; set; }
    [DataMember] public int PriceGoldX5 { get; set; }
    [DataMember] public int PriceGoldX10 { get; set; }
    /// <summary>
    /// UITutorialManager counts a pickup as owned only while it is unlocked and this is above zero.
    /// </summary>
    [DataMember] public int OwnedAmount { get; set; }
    [DataMember] public bool IsBoost { get; set; }
    [DataMember] public bool IsOneTimePurchase { get; set; }
}
