/*
 * Fills a pre-mission briefing panel from a quest and the player's inventory, then either starts
 * the mission or jumps to the store. SetMissionWindow must run first because View uses the
 * recommended weapon it stores and Play uses the map icon name it stores. It fills the title,
 * description and difficulty, colors the difficulty, shows the map icon and the recommended
 * weapon, and shows a reward row for each positive reward. OnEnable replays the fade-in and shows
 * the fight button again each time the panel opens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIPreBattlePanel : MonoBehaviour
{
	[SerializeField]
	private UILabel lblBrief;
	private TweenAlpha tweenAlpha;
	[SerializeField]
	private UITexture texMissionIcon;
	[SerializeField]
	private UILabel lblWeaponName;
	[SerializeField]
	private UISprite lblWeaponIcon;
	[SerializeField]
	private UILabel lblMissionTitle;
	[SerializeField]
	private UILabel lblMissionDesc;
	[SerializeField]
	private UILabel lblDifficulty;

	[SerializeField]
	private UILabel lblRewardCash;
	[SerializeField]
	private UILabel lblRewardGold;
	[SerializeField]
	private UILabel lblRewardXP;

	[SerializeField]
	private GameObject fightBtn;

	private QuestInfo questInfo;
	private WeaponInfo recWeapon;
	private string iconName;


	private void OnEnable(){
		if (tweenAlpha == null) {
			tweenAlpha = GetComponent<TweenAlpha>();
		}

		// Rewinding before playing makes every opening fade from the start rather than resume from
		// where the last tween stopped.
		tweenAlpha.ResetToBeginning();
		tweenAlpha.PlayForward();
		// Play hides this button, so it has to be turned back on whenever the panel reopens.
		fightBtn.SetActive (true);
	}


	public void SetMissionWindow(QuestInfo quest){
		questInfo = quest;

		lblMissionTitle.gameObject.SetActive (false);
		lblMissionTitle.text = quest.Title;
		lblMissionTitle.gameObject.SetActive (true);

		lblMissionDesc.gameObject.SetActive (false);
		lblMissionDesc.text = quest.Description;
		lblMissionDesc.gameObject.SetActive (true);

		lblDifficulty.gameObject.SetActive (false);
		lblDifficulty.text = quest.GetDifficulty().ToString ();
		lblDifficulty.gameObject.SetActive (true);

		// The string found for the quest's map does two jobs: it is the Resources path of the
		// mission texture, and Play passes it to the loading panel as the level to load.
		iconName = LevelManager.ICON_NAMES [quest.MapName];
		this.texMissionIcon.mainTexture = Resources.Load<Texture>(iconName);

		this.recWeapon = ItemManager.GetRecommendedWeapon(MenuManager.Instance.CurrentPlayer.Inventory);

		// With no recommended weapon, the icon's parent group is hidden as a whole; otherwise the
		// icon is drawn at twice the weapon's sprite size, so a 40x20 sprite becomes 80x40.
		if (this.recWeapon != null) {
			lblWeaponIcon.transform.parent.gameObject.SetActive(true);
			this.lblWeaponIcon.spriteName = this.recWeapon.Icon;
			this.lblWeaponIcon.SetDimensions (this.recWeapon.SpriteSizeX * 2, this.recWeapon.SpriteSizeY * 2);
			this.lblWeaponName.text = this.recWeapon.Name;
		} else {
			lblWeaponIcon.transform.parent.gameObject.SetActive(false);
		}

		this.lblDifficulty.color = MenuManager.Instance.GetDifficultyColor (quest);


		// Each reward row is shown only when its amount is above zero, so a quest paying 0 gold
		// hides the whole gold row rather than showing 0.
		if (quest.GetReward ().GetCash () > 0) {
			lblRewardCash.transform.parent.gameObject.SetActive(true);
			lblRewardCash.text = Helpers.GetStringWithCommas (quest.GetReward ().GetCash ());

		} else {
			lblRewardCash.transform.parent.gameObject.SetActive(false);
		}

		if (quest.GetReward ().GetGold () > 0) {
			lblRewardGold.transform.parent.gameObject.SetActive(true);
			lblRewardGold.text = Helpers.GetStringWithCommas (quest.GetReward ().GetGold ());
			
		} else {
			lblRewardGold.transform.parent.gameObject.SetActive(false);
		}

		if (quest.GetReward ().GetXP () > 0) {
			lblRewardXP.transform.parent.gameObject.SetActive(true);
			lblRewardXP.text = Helpers.GetStringWithCommas (quest.GetReward ().GetXP ()) +  " XP";
			
		} else {
			lblRewardXP.transform.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Close plays the back sound and hides this panel before the store opens and scrolls to the
	/// recommended weapon's ID.
	/// </summary>
	public void View(){
		Close ();
		MenuManager.Instance.ShowHideStore ();
		MenuManager.Instance.MainStore.CenterOnObject (recWeapon.ID);
	}

	public void Close(){
		SoundManagerWrapper.PlaySound ("Back", 1.0f);
		gameObject.SetActive (false);
	}

	
	/// <summary>
	/// The fight action reaches the tutorial only while the tutorial is unfinished. A failed level
	/// load is logged, not rethrown, and the fight button is hidden either way until OnEnable
	/// restores it.
	/// </summary>
	public void Play(){
		SoundManagerWrapper.PlaySound ("ShotgunUIClick", 1.0f);
		if (!UITutorialManager.Instance.CheckFinished ()) {
			UITutorialManager.Instance.ReceiveAction (Tutorial.TutorialID.IN_MENU_FIGHT);
		}
		try {
						Debug.Log ("ICON NAME IS: " + iconName);

			UILoadingPanel.Instance.LoadLevel (iconName);
		} catch (System.Exception ex) {
			Debug.LogError ("UIPreBattlePanel: error: " + ex.Message);
		}

		fightBtn.SetActive (false);

		
	}
}
