/*
 * Shows a timed bundle offer and counts down until it expires. ShowOfferPopup restores the offer's
 * start and end times from saved strings; if either is missing, it starts a new window now and
 * saves it, so reopening the popup does not reset the timer. It then starts Countdown, which
 * refreshes the "Ends in" label until CheckExpired sees the end time. It fills cash, gold, the
 * weapon and five pickup slots by finding item IDs in the player's inventory. PurchaseOffer passes
 * the offer to the IAP manager only while it has not expired.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class UISpecialOfferPopup : MonoBehaviour {
	[SerializeField] private UILabel 			lblUSDPrice;
	[SerializeField] private UILabel 			lblItemCash;
	[SerializeField] private UILabel 			lblItemGold;

	[SerializeField] private UILabel 			lblOfferEnd;
	[SerializeField] private UILabel 			lblRibbonOff;
	[SerializeField] private UILabel 			lblTitle;

	[SerializeField] private UILabel 			lblWeapon;
	[SerializeField] private UISprite 			sprWeapon;
	
	[SerializeField] private UILabel 			lblItemTop;
	[SerializeField] private UISprite 			sprItemTop;

	[SerializeField] private UILabel 			lblItemBottom;
	[SerializeField] private UISprite 			sprItemBottom;

	[SerializeField] private UILabel 			lblItemBottom2;
	[SerializeField] private UISprite 			sprItemBottom2;

	[SerializeField] private UILabel 			lblItemBottom3;
	[SerializeField] private UISprite 			sprItemBottom3;

	[SerializeField] private UILabel 			lblItemBottom4;
	[SerializeField] private UISprite 			sprItemBottom4;

	[SerializeField] private GameObject			container;

	[SerializeField] private ParticleSystem 	effect;

	private const string PERCENT_OFF 			= " OFF";
	private const string OFFER_ENDS				= "Ends in ";
	private const string OFFER_EXPIRED			= "EXPIRED";

	private IAP.SpecialOffer currentOffer;

	/// <summary>
	/// countNow keeps the Countdown loop running; expired blocks purchases. CheckExpired sets both.
	/// </summary>
	private bool countNow;
	private bool expired;

	private DateTime startDate;
	private DateTime endDate;

	public void ShowOfferPopup(IAP.SpecialOffer offer)
	{
		currentOffer = offer;

		container.SetActive(true);


		this.effect.playbackSpeed = 2.0f;
		this.effect.enableEmission = true;
		this.effect.Play ();


		string exilirFirstDate = SaveManager.GetString ("special_offer_start_date", null);
		string exilirSecondDate = SaveManager.GetString ("special_offer_end_date", null);

		// Both saved strings must be non-empty; otherwise both dates become DateTime.MinValue,
		// which marks that no saved window exists.
		if (!string.IsNullOrEmpty (exilirFirstDate) && !string.IsNullOrEmpty (exilirSecondDate)) {
			startDate = DateTime.Parse (exilirFirstDate);
			endDate = DateTime.Parse (exilirSecondDate);
		} else {
			startDate = DateTime.MinValue;
			endDate = DateTime.MinValue;
		}

		if (startDate == DateTime.MinValue || endDate == DateTime.MinValue) {
		
			startDate = DateTime.Now;
			// The window lasts ExpireSeconds from now, so 86400 puts the end one day after the
			// start.
			endDate = startDate.AddSeconds(offer.ExpireSeconds);
			// Dates are saved with ToString() and read back with DateTime.Parse, both using the
			// current culture's format.
			SaveManager.SetString("special_offer_start_date", startDate.ToString());

			SaveManager.SetString("last_special_offer", startDate.ToString());
			
			
			SaveManager.SetString("special_offer_end_date", endDate.ToString());
		}

		this.countNow = true;

		StartCoroutine (Countdown ());

		lblItemCash.text = offer.Cash.ToString ();
		lblItemGold.text =  offer.Gold.ToString ();

		// Items are found by matching ID in the player's inventory and cast with as, so an item of
		// the wrong type yields null.
		WeaponInfo weapon = MenuManager.Instance.CurrentPlayer.Inventory.Find (el => el.ID == offer.Weapon) as WeaponInfo;
		PickupInfo pickup = null;

		lblWeapon.text = weapon.Name;
		sprWeapon.spriteName = weapon.Icon;

		lblTitle.text = offer.Name;
		// PrecentOff is shown as a plain number, so 50 gives "50% OFF".
		lblRibbonOff.text = offer.PrecentOff + "% OFF";
		lblUSDPrice.text = "$" + offer.USDPrice.ToString ();

		// Each item pair holds a pickup ID as Key and a quantity as Value; a Value of 3 shows "
		// x3".
		lblItemTop.text = " x" + offer.TopItem.Value.ToString ();
		pickup = MenuManager.Instance.CurrentPlayer.Inventory.Find (el => el.ID == offer.TopItem.Key) as PickupInfo;
		SetSprite (ref sprItemTop, pickup.Icon, pickup.SpriteSizeX, pickup.SpriteSizeY);

		lblItemBottom.text = " x" + offer.BottomItem.Value.ToString ();
		pickup = MenuManager.Instance.CurrentPlayer.Inventory.Find (el => el.ID == offer.BottomItem.Key) as PickupInfo;
		SetSprite (ref sprItemBottom, pickup.Icon, pickup.SpriteSizeX, pickup.SpriteSizeY);

		lblItemBottom2.text = " x" + offer.BottomItem2.Value.ToString ();
		pickup = MenuManager.Instance.CurrentPlayer.Inventory.Find (el => el.ID == offer.BottomItem2.Key) as PickupInfo;
		SetSprite (ref sprItemBottom2, pickup.Icon, pickup.SpriteSizeX, pickup.SpriteSizeY);

		lblItemBottom3.text = " x" + offer.BottomItem3.Value.ToString ();
		pickup = MenuManager.Instance.CurrentPlayer.Inventory.Find (el => el.ID == offer.BottomItem3.Key) as PickupInfo;
		SetSprite (ref sprItemBottom3, pickup.Icon, pickup.SpriteSizeX, pickup.SpriteSizeY);

		lblItemBottom4.text = " x" + offer.BottomItem4.Value.ToString ();
		pickup = MenuManager.Instance.CurrentPlayer.Inventory.Find (el => el.ID == offer.BottomItem4.Key) as PickupInfo;
		SetSprite (ref sprItemBottom4, pickup.Icon, pickup.SpriteSizeX, pickup.SpriteSizeY);


    }

	


	/// <summary>
	/// Once now reaches endDate, clearing countNow ends Countdown's loop and setting expired stops
	/// PurchaseOffer from starting a purchase.
	/// </summary>
	private void CheckExpired(){

		if (DateTime.Now >= this.endDate) {
			Debug.Log ("OFFER EXPIRED");
			this.StopCoroutine (Countdown ());
			this.countNow =  false;
			this.expired = true;
			this.lblOfferEnd.text = OFFER_EXPIRED;
		}

	}


	/// <summary>
	/// Sizes are scaled by 1.5 and truncated to int, so a 25x10 sprite becomes 37x15.
	/// </summary>
	private void SetSprite(ref UISprite sprite, string icon, int sizeX, int sizeY){
		sprite.spriteName = icon;
		sprite.SetDimensions ((int)(sizeX * 1.5f), (int)(sizeY * 1.5f));
	}

	/// <summary>
	/// Each pass checks expiry first, then writes the time left without zero padding, so 1 h 5 min
	/// 7 s shows "Ends in 1:5:7", and waits 0.01 seconds before the next pass.
	/// </summary>
	private IEnumerator Countdown(){

		while (countNow)
		{
			this.CheckExpired();
			if(!expired){

				Debug.Log ("Count startDate: " + startDate.ToString() + " endDate: " + endDate.ToString());
				
				TimeSpan ts = TimeSpan.FromSeconds((this.endDate - DateTime.Now).TotalSeconds);
				this.lblOfferEnd.text = OFFER_ENDS + string.Format("{0}:{1}:{2}", ts.Hours, ts.Minutes, ts.Seconds);
				
				yield return new WaitForSeconds(0.01f);
			}
			
		}
		
	}


    #region OnClick

	public void ClosePopup()
	{
		this.container.SetActive(false);
	}

    public void ShowOfferDelegate()
    {
        if (currentOffer == null)
        {
            string so = SaveManager.GetString("current_sp_offer", null);
        }
    }

    /// <summary>
    /// currentOffer is whatever ShowOfferPopup last stored, so the popup must have been shown
    /// before a purchase is started.
    /// </summary>
    public void PurchaseOffer()
    {
		if (!expired) {
			MenuManager.Instance.UIIapManager.InitPurchase(currentOffer);
		}
    }
    #endregion


}
