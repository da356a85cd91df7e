using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Persistence facade over PlayerPrefs, plus the constants the scripts share. Objects are saved as
/// JSON through DataContractJsonSerializer, which follows the [DataContract] and [KnownType]
/// attributes of the saved classes.
/// </summary>
public static class SaveManager
{
    /// <summary>
    /// UILoadingPanel writes this key as the literal "curr_q_id".
    /// </summary>
    public const string CURRENT_QUEST = "curr_q_id";

    private const string ACTIVE_PROFILE = "active_profile";

    /// <summary>
    /// Key of JanSzyfratorDrugi.DecEnc.
    /// </summary>
    public static readonly ObscuredString korwinkrul = "undead-ledger";

    public static string GetString(string key, string def = null)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : def;
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static bool GetBool(string key, bool def)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) != 0 : def;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static int GetInt(string key, int def = 0)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : def;
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    /// <summary>
    /// Returns null, after logging, when the object cannot be serialized.
    /// </summary>
    public static string Serialize(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        try
        {
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(obj.GetType()).WriteObject(stream, obj);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("SaveManager.Serialize " + obj.GetType().Name + ": " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Returns null for empty or unreadable input; callers test the result of an "as" cast.
    /// </summary>
    public static object Deserialize(string json, Type type)
    {
        if (string.IsNullOrEmpty(json))
        {
            return null;
        }
        try
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return new DataContractJsonSerializer(type).ReadObject(stream);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("SaveManager.Deserialize " + type.Name + ": " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// RES reads the text resource bundled under the key; the other sources read the saved key.
    /// </summary>
    public static string LoadData(string key, SaveTo source)
    {
        if (source == SaveTo.RES)
        {
            TextAsset resource = Resources.Load<TextAsset>(key);
            return resource != null ? resource.text : string.Empty;
        }
        return GetString(key, string.Empty);
    }

    /// <summary>
    /// The id of this install's profile, made on first use.
    /// </summary>
    public static string GetActiveProfile()
    {
        string id = GetString(ACTIVE_PROFILE);
        if (string.IsNullOrEmpty(id))
        {
            id = Guid.NewGuid().ToString("N");
            SetString(ACTIVE_PROFILE, id);
        }
        return id;
    }

    public class SpriteSize
    {
        public SpriteSize(string sprite, int x, int y)
        {
            Sprite = sprite;
            X = x;
            Y = y;
        }

        public SpriteSize(int x, int y) : this(null, x, y)
        {
        }

        public string Sprite { get; private set; }

        public int X { get; private set; }

        public int Y { get; private set; }
    }

    /// <summary>
    /// Reward icons of the level-reached popup (sizes chosen for the atlas sprites named).
    /// </summary>
    public static class SpriteSizes
    {
        public static readonly SpriteSize CASH = new SpriteSize("cash", 69, 73);
        public static readonly SpriteSize GOLD = new SpriteSize("gold_bar", 76, 55);
        public static readonly SpriteSize XP = new SpriteSize("star", 60, 60);
    }

    /// <summary>
    /// Prices and limits of the game. The scripts do not hold these values; they are chosen here.
    /// </summary>
    public static class DefaultValues
    {
        /// <summary>Gold paid once for the Facebook like.</summary>
        public static readonly ObscuredInt ACTION_REWARD = 25;
        /// <summary>Cash paid for a headshot kill.</summary>
        public const int HEADSHOT_REWARD = 10;
        /// <summary>Gold price of an extra equip slot.</summary>
        public static readonly ObscuredInt HUD_SLOT_UNLOCK = 50;
        public static readonly ObscuredInt MAX_EXPLOSIVES_ON_SCREEN = 3;
        /// <summary>Gold price of a revive.</summary>
        public const int REVIVE_PRICE = 10;
        /// <summary>Seconds before dropped cash flies to the player by itself.</summary>
        public const float TIME_TO_AUTO_PICKUP = 5f;
    }

    public static class Colors
    {
        public static readonly Color32 COLOR_BLACK = new Color32(0, 0, 0, 255);
        public static readonly Color32 COLOR_CASH = new Color32(115, 191, 67, 255);
        public static readonly Color32 COLOR_GOLD = new Color32(255, 204, 0, 255);
        public static readonly Color32 COLOR_GREEN = new Color32(52, 160, 60, 255);
        public static readonly Color32 COLOR_RED = new Color32(255, 0, 0, 255);
        public static readonly Color32 COLOR_RED_2 = new Color32(200, 30, 30, 255);
        public static readonly Color32 COLOR_WHITE = new Color32(255, 255, 255, 255);
    }
}
