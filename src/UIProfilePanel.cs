/*
 * On each enable, fades the profile panel in and starts ShowStats, which waits 0.3 seconds and
 * then fills the labels from the current player's lifetime kills, cash earned, missions and
 * headshots. Each value is cast to int before it is formatted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIProfilePanel : MonoBehaviour
{
	[SerializeField]
	private UILabel lblKills;
	[SerializeField]
	private UILabel lblCash;
	[SerializeField]
	private UILabel lblMissions;
	[SerializeField]
	private UILabel lblHeadshot;
	[SerializeField]
	private UILabel lblXP;

	[SerializeField]
	private TweenAlpha alpha;

	
	private void OnEnable(){

		alpha.ResetToBeginning ();
		alpha.PlayForward ();

		StartCoroutine (ShowStats ());
	}

	private IEnumerator ShowStats(){

		yield return new WaitForSeconds (0.3f);

		lblKills.text = Helpers.GetStringWithCommas ((int)MenuManager.Instance.CurrentPlayer.TotalKills);
		lblCash.text = Helpers.GetStringWithCommas ((int)MenuManager.Instance.CurrentPlayer.TotalCashEarned);
		lblMissions.text = Helpers.GetStringWithCommas ((int)MenuManager.Instance.CurrentPlayer.MissionsCompleted);
		lblHeadshot.text = Helpers.GetStringWithCommas ((int)MenuManager.Instance.CurrentPlayer.TotalHeadshots);

		// XP is shown as "[XP/NextLVLUp]", with both numbers passed through GetStringWithCommas.
		lblXP.text =  "[" + Helpers.GetStringWithCommas ((int)MenuManager.Instance.CurrentPlayer.XP) + "/" + Helpers.GetStringWithCommas ((int)MenuManager.Instance.CurrentPlayer.NextLVLUp)+ "]";
	}

}
