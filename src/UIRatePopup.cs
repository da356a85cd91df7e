/*
 * A rating popup whose texts are reset from constants on each enable and which has three buttons.
 * Rate13 opens the support email, Rate45 opens the store rating page and marks the app as rated,
 * and Later counts one more deferral. Each button logs an analytics event and hides the popup one
 * second later.
 */
using UnityEngine;
using System.Collections;

public class UIRatePopup : MonoBehaviour 
{

	private const string RATE 		= "How many stars would you give KILL DEAD?";
	private const string ASK 		= "Please rate us to support future updates! It will only take a few seconds.";
	private const string RATE_13	= "Rate 1-3"; 
	private const string RATE_45	= "RATE 4 or 5"; 
	private const string LATER		= "Later";

	[SerializeField]
	private UILabel lblTitle;
	[SerializeField]
	private UILabel lblMessage;
	[SerializeField]
	private UILabel lblRate13;
	[SerializeField]
	private UILabel lblRate45;
	[SerializeField]
	private UILabel lblLater;

	private void OnEnable(){
		this.lblTitle.text = RATE;
		this.lblMessage.text = ASK;	
		this.lblRate13.text = RATE_13;
		this.lblRate45.text = RATE_45;
		this.lblLater.text = LATER;

	}

	/// <summary>
	/// The one-second delay leaves the popup on screen briefly after a choice before it
	/// deactivates.
	/// </summary>
	private IEnumerator HidePopup(){
		yield return new WaitForSeconds (1.0f);
		gameObject.SetActive (false);
	}



	public void Rate13(){
		UISocialManager.RedirectToSupport ();
		AnalyticsManager.NewDesignEvent ("RateApp13");
		Debug.Log ("Rate 1-3 Option picked");
		StartCoroutine (this.HidePopup ());
	}

	public void Rate45(){
		UISocialManager.RedirectToRate ();
		SaveManager.SetBool ("was_rated", true);
		// The event carries the saved ask_later count, which is how many times Later was chosen
		// before the user rated.
		AnalyticsManager.NewDesignEvent ("RateApp45", SaveManager.GetInt ("ask_later"));
		Debug.Log ("Rate 4-5 Option picked");
		StartCoroutine (this.HidePopup ());
	}

	public void Later(){
		AnalyticsManager.NewDesignEvent ("RateAppRemind");

		// The counter starts from 0 when unset, so the first Later stores 1. Clearing
		// show_popup_now turns off one of the conditions UISocialManager checks before showing
		// this popup on start.
		int laterCounter = SaveManager.GetInt ("ask_later", 0);
		laterCounter++;

		SaveManager.SetInt ("ask_later", laterCounter);

		SaveManager.SetBool("show_popup_now", false);

		Debug.Log ("Remind Option picked");
		StartCoroutine (this.HidePopup ());
	}
	

}
