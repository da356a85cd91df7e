using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnionAssets.FLE;

using PlayerCareer = Helpers.PlayerCareer;

public class UISocialManager : MonoBehaviour
{
	public const string LEADERBOARD_TOTAL_KILLS = "total_kills";
	public const string LEADERBOARD_TOTAL_HEADSHOTS = "total_headshots";
	public const string LEADERBOARD_TOTAL_CASH = "total_cash";
	public const string LEADERBOARD_TOTAL_MISSIONS = "total_missions";

	private static bool IsUserInfoLoaded = false;
	private static bool IsFrindsInfoLoaded;
	private static bool IsAuntificated;

	public Texture2D ImageToShare;
	[SerializeField]
	private GameObject FBLikeButton;
	[SerializeField]
	private GameObject GameCenterBtn;
	[SerializeField]
	private GameObject PopupRate;

	private bool FBLikeClicked;

	int startScore = 555;

	private bool googlePlayAchievementsInited;


	public void ConnectFB(){
		SoundManagerWrapper.PlaySound ("ShotgunUIClick", 1.0f);
		LoadFBPage ();
	}

	public void LoadFBPage(){
		FBLikeClicked = true;
		#if UNITY_ANDROID
		Application.OpenURL("fb://page/000000000000000");
		#elif UNITY_IOS
		Application.OpenURL("fb://page/000000000000000");
		#endif
	
	}

	private void OnApplicationPause(bool pauseStatus){
		if (!pauseStatus && FBLikeClicked) {
			FBLikeClicked = false;
			SaveLikeReward();
		}
	}

	private void SaveLikeReward(){

		if (!SaveManager.GetBool ("jp2_lajkowal_male_strony", false)) {
			MenuManager.Instance.CurrentPlayer.AddCoinToInstance(CoinType.GOLD, (int)SaveManager.DefaultValues.ACTION_REWARD);
			MenuManager.Instance.RefreshStats();
			SaveManager.SetBool("jp2_lajkowal_male_strony", true);
			Invoke("InvokePopup", 2.0f);
			FBLikeButton.SetActive(false);

		}


	}

	private void InvokePopup(){

		PopupManager.Instance.ShowPopupNotice (PopupType.NOTICE, 
		                                 string.Format ("Transaction successful. \n {0} {1} has been added to your balance.", 
		               Helpers.GetTagByCoin (CoinType.GOLD), Helpers.GetAmountColored (CoinType.GOLD, (int)SaveManager.DefaultValues.ACTION_REWARD)), "NOTICE", true);


	}



	void Awake(){

		this.ShowNotificationPopup ();
	}

	private void Start(){

		if(!SaveManager.GetBool("was_rated", false) && SaveManager.GetBool ("show_popup_now", false) && !Application.isEditor){
			Invoke ("ShowRatePopup", 3.0f);
		}
	}

	private void OnDestroy(){
		UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
	}

	private void CheckFBLikeButton(){



		if (SaveManager.GetBool ("jp2_lajkowal_male_strony", false)) {
			FBLikeButton.SetActive(false);
		} else {
			FBLikeButton.SetActive(true);
		}

	}

	public void InitGameServices(){

			Debug.Log("GAME SERVICES STATE: " + SA_Singleton<UM_GameServiceManager>.Instance.ConnectionSate.ToString ());
		UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
		UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;

		if(SA_Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED){
			OnPlayerConnected();
		} else {
			SA_Singleton<UM_GameServiceManager>.Instance.Connect();
		}


	}

	#region Google
		
	public void UnlockAchievement(UM_Achievement achi){


		SA_Singleton<UM_GameServiceManager>.Instance.UnlockAchievement(achi.id);
		Debug.Log("UnlockAchievement: Unlocking achievement: " + achi.id);
	}


	#endregion
	
	#region Leaderboard submitions 
	
	public void SubmitLeadboardScore(UM_Leaderboard leaderboard, long score){

		SA_Singleton<UM_GameServiceManager>.Instance.SubmitScore (leaderboard, score);
	}


	public void SubmitLeadboardScore(string leaderboard, long score){


		SA_Singleton<UM_GameServiceManager>.Instance.SubmitScore (leaderboard, score); 
	}
	
	public void ShowLeaderBoardsUI(){
		if (SA_Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {

			SA_Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardsUI ();
			
		} else {
			InitGameServices();
		}
	}
	
	public void ShowAchivsUI(){
		if (SA_Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			SA_Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI ();
		} else {
			InitGameServices();
		}
	}
	
	
	#endregion
	
	
	private void OnPlayerConnected() {
			
		Debug.Log ("GameServices: Player Connected");
			
		if (UITutorialManager.Instance.CheckFinished ()) {

			this.SubmitStats();
			this.SubmitAchievements ();
			SaveManager.SetBool("gs_was_connected", true);
			
		}


	}


	public void SubmitAchievements(){

		if(SceneManager.GetActiveScene().name == "MainMenu"){
			try{
				foreach(Achievements.Achievement achi in MenuManager.Instance.CurrentPlayer.AchievementMan.CurrentList){
					
					UM_Achievement ach = UltimateMobileSettings.Instance.GetAchievementById(achi.GetID().ToLower());
					
					if(ach != null){
						
						Debug.Log("SubmitAchievements: Google Play found achievemnt with ID: " + ach.id);
						Debug.Log("SubmitAchievements: achi ID: " + achi.GetID () + "  current tier: " + achi.GetCurrentTier () + " is current tier completed: " + achi.IsCurrentTierCompleted());

						if(achi.GetCurrentTier () >= 1 & achi.IsCurrentTierCompleted()){
							Debug.Log ("Begin unlock achievement");
							UnlockAchievement(ach);	
						}
					}
					
				}
			}catch (Exception ex){
				Debug.LogWarning("SubmitAchievements () " + ex.Message);
			}
		}


	}
	
	private void SubmitStats(){
		
		if (SceneManager.GetActiveScene().name == "MainMenu"  && MenuManager.Instance.CurrentPlayer != null && MenuManager.Instance.CurrentPlayer.IsPlayerStatsModified) {
			try{
				long cash = (int) MenuManager.Instance.CurrentPlayer.TotalCashEarned;
				long kills = (int) MenuManager.Instance.CurrentPlayer.TotalKills;
				long headshots = (int) MenuManager.Instance.CurrentPlayer.TotalHeadshots;
				long missions = (int) MenuManager.Instance.CurrentPlayer.MissionsCompleted;
				
				
				SubmitLeadboardScore (LEADERBOARD_TOTAL_CASH, cash);
				SubmitLeadboardScore (LEADERBOARD_TOTAL_HEADSHOTS, headshots);
				SubmitLeadboardScore (LEADERBOARD_TOTAL_KILLS, kills);
				SubmitLeadboardScore (LEADERBOARD_TOTAL_MISSIONS, missions);
				
				
				MenuManager.Instance.CurrentPlayer.SetPlayerStatsModified(false);
			}catch (Exception ex){
				Debug.LogWarning("SubmitStats () " + ex.Message);
			}
		}
	}
	
	private void OnPlayerDisconnected() {
		Debug.Log ("GameServices: Player Disconnected");
	}



	private void ShowRatePopup(){
		PopupRate.SetActive (true);
	}


	public static void RedirectToRate(){
		AndroidNativeUtility.OpenAppRatingPage ("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
	}

	public static void RedirectToSupport(){
		Helpers.SendEmail ("support@studio.example", 
		                   Application.productName + " SUPPORT", 
		                   "Please tell us how can we help you: \n \n \n \n " +
		                   "-----DIAGNOSTIC INFORMATION----- \n " +
		                   "OS: " + SystemInfo.operatingSystem + "\n " +
		                   "Device: " + SystemInfo.deviceModel + "\n " +
		                   "Device ID: " + SystemInfo.deviceUniqueIdentifier + "\n " +
		                   "User ID: " + SaveManager.GetActiveProfile () + "\n " +
		                   "App version: " + Application.version + "\n " +
		                   "------------------------------------ \n");
	}

	private void OnRatePopUpClose(MNDialogResult result) {


		switch(result) {
		case MNDialogResult.RATED:
			AnalyticsManager.NewDesignEvent ("RateAppRemind");
			
			int laterCounter = SaveManager.GetInt ("ask_later", 0);
			laterCounter++;
			
			SaveManager.SetInt ("ask_later", laterCounter);
			
			SaveManager.SetBool("show_popup_now", false);
			
			Debug.Log ("Remind Option picked");
			break;
		case MNDialogResult.REMIND:
			UISocialManager.RedirectToRate ();
			SaveManager.SetBool ("was_rated", true);
			AnalyticsManager.NewDesignEvent ("RateApp45", SaveManager.GetInt ("ask_later"));
			Debug.Log ("Rate 4-5 Option picked");
			break;
		case MNDialogResult.DECLINED:
			UISocialManager.RedirectToSupport ();
			AnalyticsManager.NewDesignEvent ("RateApp13");
			Debug.Log ("Rate 1-3 Option picked");
			break;
		}


	}


	private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
	}



	private void ShowNotificationPopup(){

		ISN_Singleton<IOSNotificationController>.Instance.RequestNotificationPermissions ();

	}


	public void ScheduleNotification(){
		ISN_LocalNotification notification = new ISN_LocalNotification(System.DateTime.Now.AddDays(10), "Your Notification Text No Sound", true);
		notification.Schedule();
	}


}
