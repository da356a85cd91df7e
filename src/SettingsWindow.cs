/*
 * Drives a settings panel whose NGUI toggles and slider are bound to SettingsManager.Instance.
 * OnEnable restarts a fade tween and copies the stored values into the controls. The toggle and
 * slider callbacks write each change straight back and call ApplySettingsLive, so edits take
 * effect before Save. Click then saves or reloads the settings and deactivates the panel, which
 * runs OnDisable. ShowAboot and HideAboot swap between the settings object and abootWindow, and in
 * the MainMenu scene the store overlay stays raised while the panel is enabled.
 */
using UnityEngine;

/// <summary>
/// SettingsWindow class.
/// </summary>
public class SettingsWindow : MonoBehaviour
{
    // control names
    private const string TOG_AUTOBUY = "tglAutoBuyAmmo";
    /// <summary>
    /// These names are compared with GameObject names in SetToggleValue and Click, so renaming a
    /// control in the scene leaves its callback with no matching branch.
    /// </summary>
    private const string TOG_PLAYSFX = "tglSFX";
    private const string TOG_PLAYMUSIC = "tglMusic";
    private const string TOG_SHADOWS = "tglShadows";
    private const string BTN_SAVE = "btnSave";
    private const string BTN_CANCEL = "btnCancel";


    #region Private field

    private TweenAlpha alpha;

    [SerializeField]
    private UIToggle autoBuy;

    [SerializeField]
    private UIToggle playSFX;

    [SerializeField]
    private UIToggle playMusic;

	[SerializeField]
    private UIToggle shadows;

    [SerializeField]
    private UISlider aim;

	[SerializeField]
	private GameObject settingsWindow;

	[SerializeField]
	private GameObject abootWindow;

	[SerializeField]
	private UILabel lblVersion;


	/// <summary>
	/// True only while OnEnable assigns aim.value, so OnSliderValue can tell that code update from
	/// a user drag and skip the click sound.
	/// </summary>
	private bool onEnable = false;

    #endregion


    #region MonoBehaviour Members

    /// <summary>
    /// OnEnable is called when the object becomes enabled and active.
    /// </summary>
    private void OnEnable()
    {
        // The tween is cached on first enable. ResetToBeginning before PlayForward makes the fade
        // replay from its start on every open.
        if (alpha == null)
        {
            alpha = GetComponent<TweenAlpha>();
        }
        alpha.ResetToBeginning();
        alpha.PlayForward();

        autoBuy.value = SettingsManager.Instance.AutoBuyAmmo;
        playSFX.value = SettingsManager.Instance.PlaySFX;
        playMusic.value = SettingsManager.Instance.PlayMusic;
        shadows.value = SettingsManager.Instance.Shadows;
        onEnable = true;
        // The slider holds half the stored sensitivity and OnSliderValue doubles it back, so a
        // sensitivity of 1.2 shows as 0.6. With NGUI's 0 to 1 slider range this covers
        // sensitivities 0 to 2.
        aim.value = SettingsManager.Instance.TouchSensitivity / 2;
        onEnable = false;

        // Paired with OnDisable. Both check for the MainMenu scene, so the overlay is cleared only
        // if the panel is disabled in that same scene.
        if (Application.loadedLevelName.Equals("MainMenu"))
        {
            MenuManager.Instance.MainStore.SetOverlay(true);
        }
		
    }

    private void OnDisable()
    {
        if (Application.loadedLevelName.Equals("MainMenu"))
        {
            MenuManager.Instance.MainStore.SetOverlay(false);
        }
    }

	public void HideAboot()
	{
		abootWindow.SetActive(false);
		settingsWindow.SetActive(true);
	}

	public void ShowAboot()
	{
		abootWindow.SetActive(true);
		settingsWindow.SetActive(false);

		lblVersion.text = Application.productName  + " v" + Application.version;
	}

	public void ShowSupport()
	{
		UISocialManager.RedirectToSupport();
	}

    public void SetToggleValue()
    {
		SoundManagerWrapper.PlaySound(SoundManagerWrapper.SHOTGUN_UI_CLICK, 1f);
        // UIToggle.current is the toggle that raised this callback, and its name picks the
        // setting. An unmatched name writes nothing but still refreshes the labels and reapplies
        // the settings.
        if (UIToggle.current.name == TOG_AUTOBUY)
        {
            SettingsManager.Instance.AutoBuyAmmo = UIToggle.current.value;
        }
        else if (UIToggle.current.name == TOG_PLAYMUSIC)
        {
            SettingsManager.Instance.PlayMusic = UIToggle.current.value;
        }
        else if (UIToggle.current.name == TOG_PLAYSFX)
        {
            SettingsManager.Instance.PlaySFX = UIToggle.current.value;
        }
        else if (UIToggle.current.name == TOG_SHADOWS)
        {
            SettingsManager.Instance.Shadows = UIToggle.current.value;
        }

        ToggleOnOff();
        SettingsManager.Instance.ApplySettingsLive();
    }

    public void OnSliderValue()
    {
        // The sound is skipped during OnEnable's assignment, but the value is still written back
        // doubled: a slider value of 0.75 stores 1.5.
        if (!onEnable)
        {
            SoundManagerWrapper.PlaySound(SoundManagerWrapper.UI_CLICK_MOVING, 1f);
        }
        SettingsManager.Instance.TouchSensitivity = aim.value * 2;
        SettingsManager.Instance.ApplySettingsLive();
    }

    public void Click(GameObject arg)
    {
		SoundManagerWrapper.PlaySound(SoundManagerWrapper.SHOTGUN_UI_CLICK, 1f);
        // The handlers have already pushed every change into SettingsManager, so Cancel calls
        // LoadSettings rather than reverting controls here. Save persists with SaveSettings and
        // reapplies.
        if (arg.name == BTN_CANCEL)
        {
            SettingsManager.Instance.LoadSettings();
			SoundManagerWrapper.PlaySound(SoundManagerWrapper.UI_BACK, 1f);
            gameObject.SetActive(false);
        }
        else if(arg.name == BTN_SAVE)
        {
			SoundManagerWrapper.PlaySound(SoundManagerWrapper.SHOTGUN_UI_CLICK, 1f);
            SettingsManager.Instance.SaveSettings();
            SettingsManager.Instance.ApplySettingsLive();
            gameObject.SetActive(false);
        }

        onEnable = false;
    }

    public void ToggleOnOff()
    {
        // Passing true includes inactive children, which matters because this method always
        // deactivates one of the two labels. If several children share a name, the last one found
        // wins.
        UILabel[] labels = UIToggle.current.transform.GetComponentsInChildren<UILabel>(true);

        UILabel lblOn = null, lblOff = null;
        foreach (UILabel lbl in labels)
        {
            if (lbl.name == "lblOff")
            {
                lblOff = lbl;
            }
            else if (lbl.name == "lblOn")
            {
                lblOn = lbl;
            }
        }

        // Each label is switched together with its parent so only the on or the off branch shows.
        // If either label is missing, nothing changes and an error is logged.
        if (lblOn != null && lblOff != null)
        {
            if (UIToggle.current.value)
            {
                    lblOn.gameObject.SetActive(true);
                    lblOff.gameObject.SetActive(false);
                    lblOn.transform.parent.gameObject.SetActive(true);
                    lblOff.transform.parent.gameObject.SetActive(false);
					
            }
            else
            {
                    lblOn.gameObject.SetActive(false);
                    lblOff.gameObject.SetActive(true);
                    lblOn.transform.parent.gameObject.SetActive(false);
                    lblOff.transform.parent.gameObject.SetActive(true);
					
            }
        }
        else
        {
            Debug.LogError("SettingsWindow->ToggleChanged: labels are null!");
        }
    }

    #endregion
}
