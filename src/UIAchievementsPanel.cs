using UnityEngine;
using System.Collections.Generic;
using Achievements;

/// <summary>
/// Fills the achievements window (or, with isDaily, the daily challenges window) each time it opens:
/// one copy of the row template per goal with its title, description, progress against the required
/// value and tier, and a collect button on a row whose rewards wait to be collected.
/// </summary>
public class UIAchievementsPanel : MonoBehaviour
{
	[SerializeField]
	private bool isDaily;
	/// <summary>
	/// The row template, under the grid: labels lblTitle, lblDesc, lblProgress, lblTier and the
	/// button btnCollect with its label lblReward.
	/// </summary>
	[SerializeField]
	private GameObject baseItem;
	[SerializeField]
	private UIGrid grid;

	private readonly List<GameObject> rows = new List<GameObject>();

	private void OnEnable(){
		Refresh ();
	}

	/// <summary>
	/// Rows are built again from the current profile: MenuManager.SaveStats replaces the profile, so
	/// rows never keep the goals they were built from.
	/// </summary>
	private void Refresh(){

		foreach (GameObject row in rows) {
			row.SetActive (false);
			Destroy (row);
		}
		rows.Clear ();
		baseItem.SetActive (false);

		if (MenuManager.Instance.CurrentPlayer == null) {
			return;
		}
		foreach (Achievement achievement in GetList ()) {
			rows.Add (AddRow (achievement));
		}
		grid.Reposition ();
	}

	private List<Achievement> GetList(){
		AchievementManager man = MenuManager.Instance.CurrentPlayer.AchievementMan;
		return isDaily ? man.CurrentDailyChallenges : man.CurrentList;
	}

	private GameObject AddRow(Achievement achievement){

		GameObject row = NGUITools.AddChild (baseItem.transform.parent.gameObject, baseItem);
		row.name = achievement.GetID ();
		row.SetActive (true);

		// Descriptions are formats: the required value and the weapon's name, or for an upgrade the
		// weapon's name alone, e.g. "Perform 10 headshots using Baretta 92".
		BaseItem weapon = PredefinedWeapons.INVENTORY.Find (el => el.ID == achievement.GetRequiredItemID ());
		string weaponName = weapon != null ? weapon.Name : string.Empty;
		string required = Helpers.GetStringWithCommas (achievement.GetRequiredValue ());
		string desc = achievement.GetRequiredProperty () == AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL
			? string.Format (achievement.Description, weaponName)
			: string.Format (achievement.Description, required, weaponName);

		row.transform.Find ("lblTitle").GetComponent<UILabel> ().text = achievement.Title;
		row.transform.Find ("lblDesc").GetComponent<UILabel> ().text = desc;
		row.transform.Find ("lblProgress").GetComponent<UILabel> ().text = Helpers.GetStringWithCommas (achievement.GetCurrentProgress ()) + "/" + required;
		row.transform.Find ("lblTier").GetComponent<UILabel> ().text = "TIER " + achievement.GetCurrentTier () + "/" + achievement.GetTotalTiers ();

		GameObject collect = row.transform.Find ("btnCollect").gameObject;
		collect.SetActive (achievement.HasUncollectedRewards ());
		if (achievement.HasUncollectedRewards ()) {
			collect.transform.Find ("lblReward").GetComponent<UILabel> ().text = Helpers.GetStringWithCommas (achievement.GetRewardGold ());
			string id = achievement.GetID ();
			EventDelegate.Add (collect.GetComponent<UIButton> ().onClick, () => Collect (id));
		}
		return row;
	}

	/// <summary>
	/// Pays the oldest waiting reward of the goal, as gold, and saves the profile with it. The goal is
	/// looked up in the current profile, so a second tap finds its reward gone and pays nothing.
	/// </summary>
	private void Collect(string id){

		Achievement achievement = GetList ().Find (el => el.GetID () == id);
		int gold = achievement != null ? achievement.CollectCurrentReward () : -1;
		if (gold < 0) {
			return;
		}
		MenuManager.Instance.CurrentPlayer.AddCoinToInstance (CoinType.GOLD, gold);
		MenuManager.Instance.RefreshStats ();
		MenuManager.Instance.SaveStats ();
		Refresh ();
	}
}
