using UnityEngine;

/// <summary>
/// The player's settings, saved through SaveManager and applied to the running scene.
/// </summary>
public class SettingsManager : Singleton<SettingsManager>
{
    private const string KEY_AUTO_BUY = "set_auto_buy_ammo";
    private const string KEY_SFX = "set_sfx";
    private const string KEY_MUSIC = "set_music";
    private const string KEY_SHADOWS = "set_shadows";
    private const string KEY_SENSITIVITY = "set_touch_sensitivity";

    [SerializeField] private GameObject settingsWindow;
    [SerializeField] private AudioSource music;

    public bool AutoBuyAmmo { get; set; }
    public bool PlaySFX { get; set; }
    public bool PlayMusic { get; set; }
    public bool Shadows { get; set; }
    /// <summary>
    /// 0 to 2; the settings slider shows half of it.
    /// </summary>
    public float TouchSensitivity { get; set; }

    void Awake()
    {
        LoadSettings();
    }

    /// <summary>
    /// Reads the saved settings and applies them, so a cancelled edit is undone in the scene too.
    /// </summary>
    public void LoadSettings()
    {
        AutoBuyAmmo = SaveManager.GetBool(KEY_AUTO_BUY, false);
        PlaySFX = SaveManager.GetBool(KEY_SFX, true);
        PlayMusic = SaveManager.GetBool(KEY_MUSIC, true);
        Shadows = SaveManager.GetBool(KEY_SHADOWS, true);
        TouchSensitivity = PlayerPrefs.GetFloat(KEY_SENSITIVITY, 1f);
        ApplySettingsLive();
    }

    public void SaveSettings()
    {
        SaveManager.SetBool(KEY_AUTO_BUY, AutoBuyAmmo);
        SaveManager.SetBool(KEY_SFX, PlaySFX);
        SaveManager.SetBool(KEY_MUSIC, PlayMusic);
        SaveManager.SetBool(KEY_SHADOWS, Shadows);
        PlayerPrefs.SetFloat(KEY_SENSITIVITY, TouchSensitivity);
    }

    /// <summary>
    /// Sound effects follow the listener volume, shadows the scene's lights.
    /// </summary>
    public void ApplySettingsLive()
    {
        AudioListener.volume = PlaySFX ? 1f : 0f;
        SetMusicPlay(PlayMusic);
        foreach (Light light in FindObjectsOfType<Light>())
        {
            light.shadows = Shadows ? LightShadows.Soft : LightShadows.None;
        }
    }

    /// <summary>
    /// Mutes or unmutes the music; ads mute it while they play. Muted settings keep it off.
    /// </summary>
    public void SetMusicPlay(bool play)
    {
        if (music != null)
        {
            music.mute = !(play && PlayMusic);
        }
    }

    public void ShowSettingsWindow()
    {
        settingsWindow.SetActive(true);
    }
}
