/*
 * Holds the shared data of a game item (identity, display text, icon and sprite size, lock, equip
 * and unlock state, HUD slot) as a data contract, so each property here is written and read by
 * contract serialization.
 */
using UnityEngine;

/// <summary>
/// The KnownType entries let a serializer accept WeaponInfo and PickupInfo objects where a BaseItem
/// is declared; another subclass would need its own entry to round-trip.
/// </summary>
[System.Runtime.Serialization.DataContract(Name = "BaseItem")]
[System.Runtime.Serialization.KnownType(typeof(WeaponInfo))]
[System.Runtime.Serialization.KnownType(typeof(PickupInfo))]
public class BaseItem
{
	[System.Runtime.Serialization.DataMember]
	public string ID { get; set; }

	[System.Runtime.Serialization.DataMember]
	public string Icon { get; set; }

	[System.Runtime.Serialization.DataMember]
	public string Name { get; set; }

	[System.Runtime.Serialization.DataMember]
	public string Description { get; set; }

	[System.Runtime.Serialization.DataMember]
	public bool IsLocked { get; set; }

	[System.Runtime.Serialization.DataMember]
	public bool IsEquipped { get; set; }

	[System.Runtime.Serialization.DataMember]
	public bool IsRecentlyUnlocked { get; set; }

	[System.Runtime.Serialization.DataMember]
	public HUDSlot EquipSlot { get; set; }

	[System.Runtime.Serialization.DataMember]
	public int SpriteSizeX { get; set; }

	[System.Runtime.Serialization.DataMember]
	public int SpriteSizeY { get; set; }
}
