/*
 * Holds fixed mission briefing texts as string constants that callers read by name; there is no
 * logic here.
 */
using UnityEngine;

public class Plots
{
	/// <summary>
	/// PROTECT_FOOD and GUARD_ENTRANCE_BUNKER end in a space and the others end in punctuation,
	/// which matters if one is joined to further text.
	/// </summary>
	public const string PROTECT_FOOD = "Protect our food storage from zombies. ";
	public const string GUARD_ENTRANCE_BUNKER = "Guard the entrance to our underground hideout. ";
	public const string GUARD_ENTRANCE_BUNKER_2 = "Our hideout has been attacked by zombies! We have to act quickly.";
	public const string CITY_DEFEND_ALL_SIDES = "Hordes of undead are coming from all sides. Defend our base.";
	public const string CITY_CLEAR = "We need to clear this part of the city, before we scour it for supplies.";
	public const string HOSPITAL = "We found an abandoned hospital. There might some medical supplies left there.";
}
