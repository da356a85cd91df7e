/*
 * One click handler shared by several UI buttons, choosing its action from the GameObject's name.
 * It plays the click sound first, then resumes, opens settings, asks to confirm an exit, leaves
 * the level or sells a revive.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameOnClick : MonoBehaviour
{
    const string BTN_COMPLETE = "btnComplete";
    const string BTN_RESUME = "btnResume";
    const string BTN_REVIVE = "btnRevive";
    const string BTN_EXIT_MENU_FROM_PAUSE = "btnExitToMenuFromPause";
    const string BTN_EXIT_MENU_FAILED = "btnExitToMenuFailed";
	const string BTN_SETTINGS = "btnSettings";

    static Dictionary<string, int> apl;

	
    void OnClick()
    {
        SoundManagerWrapper.PlaySound("ShotgunUIClick", 1f);

        switch (this.gameObject.name)
        {
            case BTN_COMPLETE:
                this.gameObject.SetActive(false);
                GameManager.Instance.ExitToMainMenu();
                break;
		case BTN_SETTINGS:
			SettingsManager.Instance.ShowSettingsWindow ();
			break;
            case BTN_RESUME:
                GameManager.Instance.ResumeGame(false);
				// After resuming, the tutorial panel is reopened if the tutorial is unfinished and
				// the panel was showing.
				if (!UITutorialManager.Instance.CheckFinished () && UITutorialManager.Instance.WasPanelActive) UITutorialManager.Instance.ShowPanel ();
                break;
            case BTN_EXIT_MENU_FROM_PAUSE:
                PopupManager.Instance.ShowPopupConfirmExit(PopupType.CONFIRM_EXIT, true);
                break;
            case BTN_EXIT_MENU_FAILED:
                PopupManager.Instance.ShowPopupConfirmExit(PopupType.CONFIRM_EXIT, false);
                break;
            case BTN_REVIVE:
                // The revive runs only when the gold check passes: the player is reset, all
                // enemies die, the game resumes from the death popup, and the gold is subtracted.
                // Otherwise the gold store opens.
                if (PlayerManager.Instance.CurrentPlayer.CheckTransaction(CoinType.GOLD, SaveManager.DefaultValues.REVIVE_PRICE))
                {
                    PlayerManager.Instance.Reset();
                    GameManager.Instance.KillAllEnemies();
                    GameManager.Instance.ResumeGame(true);
                    PlayerManager.Instance.CurrentPlayer.SubtractCoinFromInstance(CoinType.GOLD, SaveManager.DefaultValues.REVIVE_PRICE);

                    AnalyticsManager.NewDesignEvent("UseRevive");
                }
                else
                {
                    FindObjectOfType<UIIAPManager>().Show(CoinType.GOLD,true);
                }
                break;
        }
    }
}
