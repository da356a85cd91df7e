/*
 * Static facade over MasterAudio. The string constants are sound group names, and each method
 * forwards its arguments to the matching MasterAudio call, so callers pass one of these constants
 * as clip. Because the methods are static, no instance of this component is needed to play or stop
 * a sound.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

/// Wrapper for Sound Manager.
public class SoundManagerWrapper : MonoBehaviour
{		
	// environment
	public const string BLOOD_EXP = "BloodExplosion";
	
	// monsters
	public const string ZOMBIE_ATTACK = "Zombie Attack";
	public const string ZOMBIE_DIE = "zombie_die";
	public const string IMPACT_FLESH = "Impact Flesh";
	
	//UI and Game
    public const string UI_TRANSACTION = "0012_ui_transaction";
	public const string UI_EXPLODE = "Ui Explode";
	public const string UI_UPGRADE = "Upgrade2";
	public const string UI_CLICK_MOVING = "ClickZiip";
    public const string UI_CLICK = "ui_click";
	public const string UI_BACK = "Back";
    public const string UI_CLICK_LARGE = "ClickLarge";
	public const string UI_INCREASE_POINT = "points_countSnd";

	public const string COLLECT_CASH = "cash-register-open-01";
	public const string VICTORY = "victory_1";

	public const string MINE_EXPLOSION = "mineExplosion";
	/// <summary>
	/// Holds the same name as MINE_EXPLOSION, so both constants request the same sound group.
	/// </summary>
	public const string GRANATEN_EXPLOSION ="mineExplosion";
	public const string MINE_BEEP ="mineBeep";
	public const string RESTORE_HP = "pickup_health_1";
	public const string LEVEL_REACHED = "LevelUp";
	public const string SWING = "Katana_swing";
	public const string HEARTBEAT = "heartbeat-02a";
	public const string DYING_MALE = "BreatheMaleDying_ZA01.101";
	public const string SMACK_TALK = "Smack";
	public const string PAIN_BIG = "pain_large";
	public const string PAIN_SMALL = "pain_small";
	public const string DEAD = "PlayerDead";
	public const string AMBIENCE_RUINED_CITY = "Ambience";
	public const string AMBIENCE_HOSPITAL = "AbandonedChurch_ZA01.4";

	public const string PICKUP_AMMO ="pickup_ammo";
    public const string SHOTGUN_UI_CLICK = "ShotgunUIClick";
	public const string MISSION_COMPLETE = "FadeOutMissionCompleted";

	/// <summary>
	/// Stops every playing instance of the named sound, not only the latest one.
	/// </summary>
	public static void StopSound(string clip)
	{
		MasterAudio.StopAllOfSound(clip);
	}

	public static void PlaySound(string clip, float volume, float pitch)
	{
		MasterAudio.PlaySound(clip, volume, pitch);
	}
	
	public static void PlaySound(string clip, float volume)
	{
		MasterAudio.PlaySound(clip, volume);
	}
	
	/// <summary>
	/// Plays the sound positioned in the world at pos, not as a plain 2D sound.
	/// </summary>
	public static void PlaySoundAndVector(string clip, Vector3 pos, float volume)
	{
		MasterAudio.PlaySound3DAtVector3(clip, pos, volume);
	}
}
