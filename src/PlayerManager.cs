/*
 * Drives the player's in-game state and HUD: it builds the equipped weapon set from the player's
 * inventory, applies equipped boosts, and keeps the health, ammo, cash, kill-streak and weapon
 * labels up to date. Start has to run before anything else, because it creates CurrentPlayer and
 * Boosts, finds the HUD labels, and only then loads boosts and weapons, since weapon stats depend
 * on the active boosts. Weapons are spawned from Resources into PlayerWeapons, which then owns the
 * switching. Each LateUpdate reads the active WeaponBehavior back and matches it to its inventory
 * WeaponInfo by lower-cased name. BuyAmmo, AddAmmo and the ammo label all act on that current
 * weapon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerManager : Singleton<PlayerManager>{

    /// <summary>
    /// Name the Unarmed object is expected to have. Inventory lookups for it find nothing, and
    /// comparing against this name stops that miss from being logged as an error.
    /// </summary>
    private const string UNARMED = "!Unarmed";

    public ParticleEmitter BarrellSmoke;
    public ParticleEmitter MuzzleSmoke;
    public GameObject Unarmed;

    private FPSPlayer fpsPlayer;
    private PlayerWeapons playerWeapons;
    private GameObject[] weaponObjects;
    /// <summary>
    /// Weapon objects in the same order as playerWeapons.weaponOrder, with Unarmed first.
    /// SaveAmmoToInventory walks this list to copy ammo back.
    /// </summary>
    private List<GameObject> newWeapons;

    public UserInfo CurrentPlayer { get; private set; }
	public ObscuredInt CurrentCash { get; private set; }
    public ObscuredInt CurrentKilledZombies { get; private set; }
    public Boosts Boosts { get; private set; }
	
    private UILabel lblCashBtn;
	private UILabel lblWeapon;
	private UILabel lblAmmo;
	private UILabel lblHealth;
	private UISprite sprWeapon;

    private UILabel lblKillStreak;
    private UILabel lblKillStreakSubtitle;
    /// <summary>
    /// CountKillStreak compares the streak with this value every three seconds. If they are equal,
    /// no kill happened in that window.
    /// </summary>
    private int lastKillStreak;
    private int killStreak;

    public WeaponInfo CurrentWeponInfo { get; private set; }
    public WeaponBehavior CurrentWeaponBeh { get; private set; }

    private Camera cam;
    private bool alreadyBought;
    private bool countKillStreak;

    private int ammo;
    private int bulletsLeft;
    /// <summary>
    /// Index of the melee weapon in weaponOrder. It stays 0 (Unarmed) when no melee weapon is
    /// equipped.
    /// </summary>
    private int meleeWeapon;
    private int lastWeapon;

    /// <summary>
    /// Updates the health text and the low-health warning. Values below 20 turn the text red, start
    /// the heartbeat and set a minimum blood overlay. Values above 20 undo all three, so exactly 20
    /// leaves the previous state in place.
    /// </summary>
    public void SetCurrentHealthLabel (float cur)
    {
        if (lblHealth == null) {
            lblHealth = GameObject.Find("lblHealth").GetComponent<UILabel>();
        }

        // Convert.ToInt32 rounds to the nearest integer, with halves going to even. For example,
        // 19.5 becomes 20, which sits in the unchanged band.
        int convertedHealth = System.Convert.ToInt32(cur);
        lblHealth.text = convertedHealth.ToString();

        if (convertedHealth < 20) {
            lblHealth.color = SaveManager.Colors.COLOR_RED;
            SoundManagerWrapper.PlaySound("heartbeat-02a", 0.6f, 1.5f);
            BleedBehavior.minBloodAmount = 0.42f;
        }

        if (convertedHealth > 20) {
            lblHealth.color = SaveManager.Colors.COLOR_WHITE;
            BleedBehavior.minBloodAmount = 0.0f;
            SoundManagerWrapper.StopSound("heartbeat-02a");
        }

        if (convertedHealth > 0)
        {
            lblHealth.text = convertedHealth.ToString();
        }
        // A negative health value is shown as "0". Zero itself keeps the text set above.
        if (convertedHealth < 0)
        {
            lblHealth.text = "0";
        }
    }

    IEnumerator ReturnBleed()
    {
        yield return new WaitForSeconds(0.5f);
        BleedBehavior.BloodAmount = iTween.FloatUpdate(0.5f, 0, 0.5f);
    }

	// Use this for initialization
	void Awake ()
	{
	    fpsPlayer = GetComponent<FPSPlayer>();
	}

    /// <summary>
    /// Revives the player with the profile's health. The cast to int drops any fraction, so a
    /// Health of 99.7 gives 99 hit points.
    /// </summary>
    public void Reset()
    {
        IsDead = false;
        int hp = (int) this.CurrentPlayer.Health;
        fpsPlayer.hitPoints = (float)hp;
    }

    public void Die()
    {
        this.IsDead = true;
    }
    
    public bool IsDead { get;  private  set; }

	public FPSPlayer FPSPlayerObj {
		get {
			return fpsPlayer;
		}
	}

	public PlayerWeapons PlayerWeapons {
		get {
			return playerWeapons;
		}
	}

    public void SetAmmo(int amnt)
    {
        this.ammo = amnt;
        this.SetBulletsLabel();
    }

    public void SetBulletsLeft(int amnt)
    {
        this.bulletsLeft = amnt;
        this.SetBulletsLabel();
    }

    /// <summary>
    /// Builds the ammo text as "loaded / reserve". Later checks overwrite earlier ones, so with
    /// both boosts active the text is "inf / inf". Needs lblAmmo and Boosts, which are assigned in
    /// Start.
    /// </summary>
    private void SetBulletsLabel()
    {
        if (!Boosts.CheckIsActive(PickupType.INFINITE_AMMO) & !Boosts.CheckIsActive(PickupType.NO_RELOAD))
        {
            // For example, 12 bullets loaded with 60 in reserve shows "12 / 60".
            lblAmmo.text = this.bulletsLeft + " / " + this.ammo;
        }
        if (Boosts.CheckIsActive(PickupType.NO_RELOAD))
        {
            lblAmmo.text = "inf / " + this.ammo;
        }
        if (Boosts.CheckIsActive(PickupType.INFINITE_AMMO))
        {
            lblAmmo.text = bulletsLeft + " / inf";
        }
        if (Boosts.CheckIsActive(PickupType.INFINITE_AMMO) & Boosts.CheckIsActive(PickupType.NO_RELOAD))
        {
            lblAmmo.text = "inf / inf";
        }
        //Out of ammo
        if (this.ammo <= 0)
        {
            // Auto-buy goes through BuyAmmo, which adds ammo to the current WeaponBehavior and
            // charges cash. The label still turns red in this pass.
            if (Singleton<SettingsManager>.Instance.AutoBuyAmmo)
            {
                Singleton<PlayerManager>.Instance.BuyAmmo();
            }
            lblAmmo.color = SaveManager.Colors.COLOR_RED;
        }
        else
        {
            lblAmmo.color = SaveManager.Colors.COLOR_WHITE;
        }
    }

	void Start() {  

        // CurrentPlayer has to exist before LoadBoosts and LoadWeaponsResources read its
        // inventory. LoadBoosts has to come before weapon loading, because weapon damage, fire
        // rate and reload are adjusted by the active boosts.
        newWeapons = new List<GameObject>();
        CurrentPlayer = new UserInfo();
        playerWeapons = FindObjectOfType<PlayerWeapons>();
        CurrentCash = 0;
	    lblCashBtn = GameObject.Find("sprCash").GetComponentInChildren<UILabel>();
	    lblWeapon = GameObject.Find("lblWeapon").GetComponent<UILabel>();
	    lblAmmo = GameObject.Find("lblAmmo").GetComponent<UILabel>();
	    sprWeapon = GameObject.Find("sprWeapon").GetComponent<UISprite>();
        lblKillStreak = GameObject.Find("lblKillStreak").GetComponent<UILabel>();
        lblKillStreakSubtitle = GameObject.Find("lblStreak").GetComponent<UILabel>();
	    cam = Camera.main;

        LoadBoosts();
        LoadWeaponsResources();
        lblKillStreak.text = killStreak.ToString();

	    var hudButtons = FindObjectsOfType<HUDButton>();
	    foreach (var hud in hudButtons)
	    {
	        hud.Init();
	    }

        countKillStreak = true;
        StartCoroutine(CountKillStreak());
        // Reset runs last so hit points come from the CurrentPlayer created above.
        Reset();
	}

    /// <summary>
    /// Activates up to three boosts, one for each equipped boost slot, taking only pickups with a
    /// positive owned amount. Each one found is used up by decrementing its owned count, unless it
    /// is a one-time purchase.
    /// </summary>
    private void LoadBoosts()
    {
        Boosts = new Boosts();
        //Look for active, one-time use boosts
        PickupInfo activeFirstBoost = this.CurrentPlayer.Inventory.Find(ex => ex is PickupInfo && (ex as PickupInfo).OwnedAmount > 0 && ex.IsEquipped && ex.EquipSlot == HUDSlot.BOOST_FIRST) as PickupInfo;
        PickupInfo activeSecondBoost = this.CurrentPlayer.Inventory.Find(ex => ex is PickupInfo && (ex as PickupInfo).OwnedAmount > 0 && ex.IsEquipped && ex.EquipSlot == HUDSlot.BOOST_SECOND) as PickupInfo;
        PickupInfo activeThirdBoost = this.CurrentPlayer.Inventory.Find(ex => ex is PickupInfo && (ex as PickupInfo).OwnedAmount > 0 && ex.IsEquipped && ex.EquipSlot == HUDSlot.BOOST_THIRD) as PickupInfo;

        if (activeFirstBoost != null)
        {
            //set boost active and decrease number of boosts        
            DecreaseAmountOwned(activeFirstBoost);
            ApplyBoosts(activeFirstBoost);
        }

        if (activeSecondBoost != null)
        {
            //set boost active and decrease number of boosts
            DecreaseAmountOwned(activeSecondBoost);
            ApplyBoosts(activeSecondBoost);
        }

        if (activeThirdBoost != null)
        {
            //set boost active and decrease number of boosts
            DecreaseAmountOwned(activeThirdBoost);
            ApplyBoosts(activeThirdBoost);
        }
    }

    private void DecreaseAmountOwned(PickupInfo pi)
    {
        if (!pi.IsOneTimePurchase)
        {
            CurrentPlayer.UpdateItem(
                pi.ID,
                new ItemOperation(ItemOperationType.DECREMENT_PICKUP_OWNED, 1));
        }
    }

    private void ApplyBoosts(PickupInfo pi)
    {
        Boosts.SetBoostActive(pi.Type);
    }


    private void DisableShadows()
    {
        // Includes inactive children (the true argument), so weapons that aren't selected also
        // stop casting and receiving shadows. Any child named muzzle_flash is scaled to 2.
        foreach (Transform t in fpsPlayer.transform.parent.GetComponentsInChildren<Transform>(true))
        {
            if (t.GetComponent<Renderer>() != null)
            {
                t.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                t.GetComponent<Renderer>().receiveShadows = false;
            }
            if (t.name == "muzzle_flash")
            {
                t.localScale = new Vector3(2f, 2f, 2f);
            }
        }
    }

    /// <summary>
    /// Spawns the equipped first, second and melee weapons from Resources, using the inventory ID
    /// as the prefab path. Unarmed goes in at index 0, so the indices shift with what is equipped.
    /// With only the first weapon and a melee weapon equipped, the order is Unarmed, first, melee,
    /// and meleeWeapon ends up as 2.
    /// </summary>
    private void LoadWeaponsResources()
	{
        WeaponInfo winfo = this.CurrentPlayer.Inventory.Find(ex => ex is WeaponInfo && ex.IsEquipped && ex.EquipSlot == HUDSlot.WEAPON_FIRST) as WeaponInfo;
        WeaponInfo w2info = this.CurrentPlayer.Inventory.Find(ex => ex is WeaponInfo && ex.IsEquipped && ex.EquipSlot == HUDSlot.WEAPON_SECOND) as WeaponInfo;
        WeaponInfo m1info = this.CurrentPlayer.Inventory.Find(ex => ex is WeaponInfo && ex.IsEquipped && ex.EquipSlot == HUDSlot.MELEE_FIRST) as WeaponInfo;

        GameObject weapon = null;
        GameObject weapon2 = null;
        GameObject melee = null;

        //Reset new Weapon list to empty
        newWeapons = new List<GameObject>();
        //Adding Unarmed as a default option - no weapon
        newWeapons.Add(Unarmed);
        //Creating weapons based on equiped items

        //FIRST WEAPON
        if (winfo != null)
        {
            weapon = Instantiate(Resources.Load<GameObject>(winfo.ID));
            newWeapons.Add(weapon);
        }
        //SECOND WEAPON
        if (w2info != null)
        {
            weapon2 = Instantiate(Resources.Load<GameObject>(w2info.ID));
            newWeapons.Add(weapon2);
        }
        //TERTIARY WEAPON
        if (m1info != null)
        {
            melee = Instantiate(Resources.Load<GameObject>(m1info.ID));
            newWeapons.Add(melee);
        }

        foreach (GameObject currentWeapon in newWeapons)
        {
            //Assigning properties
            WeaponBehavior wb =currentWeapon.GetComponent<WeaponBehavior>();

            wb.muzzleSmokeParticles = MuzzleSmoke;
            wb.barrelSmokeParticles = BarrellSmoke;
            wb.playerObj = fpsPlayer.gameObject;
            wb.weaponObj = playerWeapons.gameObject;
            wb.force = 0;
            wb.weaponDropObj = null;
            currentWeapon.transform.parent = playerWeapons.transform;

            // Removing the "(Clone)" suffix that Instantiate adds lets the name match the
            // inventory ID in the case-insensitive lookup below and in LateUpdate.
            currentWeapon.name = currentWeapon.name.Replace("(Clone)", string.Empty).Trim();

            WeaponInfo inf = this.CurrentPlayer.Inventory.Find(el => el.ID.ToLower().Equals(currentWeapon.name.ToLower().Trim())) as WeaponInfo;        

            if (inf != null)
            {
                //Primary
                if (!inf.IsMelee) wb.range = 500f;
                wb.ammo = inf.Ammo;
                if (!Boosts.CheckIsActive(PickupType.MORE_DAMAGE_20))
                {
                    wb.damage = inf.Damage;
                }
                else
                {
                    wb.damage = Boosts.GetIncreasedDamage(PickupType.MORE_DAMAGE_20, inf.Damage);
                }
                if(Boosts.CheckIsActive(PickupType.FASTER_FIRE_RATE_30) && !inf.IsMelee)
                {
                    wb.fireRate = Boosts.GetIncreasedFireRate(PickupType.FASTER_FIRE_RATE_30, wb.fireRate);
                }
                if (Boosts.CheckIsActive(PickupType.FASTER_RELOAD_30) && !inf.IsMelee)
                {
                    Boosts.SetIncreasedReload(PickupType.FASTER_RELOAD_30, ref wb);
                }
            }
            else
            {
                if (!currentWeapon.name.Equals(UNARMED))
                {
                    Debug.LogError("LoadWeaponsResources: requested WeaponInfo not found in inventory. Requuested id: " + currentWeapon.name);
                }
            }
        }

        //Assign weapon order from altered list - only equipped weapons
        playerWeapons.weaponOrder = newWeapons.ToArray();
        
        // weaponOrder has to be assigned before Init and SetWeapon, because both index into it.
        playerWeapons.Init();

        //Last weapon
        Debug.Log("Last weapon id: " + CurrentPlayer.LastWeapon);
        int lastWeapon = CurrentPlayer.LastWeapon;
        // A stored LastWeapon of 0 or less selects index 1 instead, which is the first equipped
        // weapon, or whatever item comes after Unarmed.
        if (lastWeapon > 0)
        {
            playerWeapons.SetWeapon(CurrentPlayer.LastWeapon);
        }
        else
        {
            playerWeapons.SetWeapon(1);
        }
        
        //Melee
        if (m1info != null)
        {
            // Finds the melee weapon by comparing each object's trimmed lower-case name with the
            // melee ID. If there are several matches, the last one wins.
            for (int i = 0; i <= playerWeapons.weaponOrder.Length - 1; i++)
            {
                GameObject g = playerWeapons.weaponOrder[i];

                if (g.name.ToLower().Trim().Equals(m1info.ID.ToLower()))
                {
                    meleeWeapon = i;
                }
            }
        }
	    
        DisableShadows();
    }

    /// <summary>
    /// Shows the streak labels and adds one to the count. The scale tween is rewound before
    /// playing, so each kill restarts the pulse.
    /// </summary>
    public void AddKillStreak()
    {
        lblKillStreakSubtitle.gameObject.SetActive(true);
        lblKillStreak.gameObject.SetActive(true);
        
        killStreak++;
        TweenScale ts = lblKillStreak.GetComponent<TweenScale>();
        ts.ResetToBeginning();
        ts.PlayForward();

        lblKillStreak.text = killStreak.ToString();
    }

    /// <summary>
    /// The coroutine checks this flag only after its three-second wait, so one more check can still
    /// run.
    /// </summary>
    public void StopKillStreak()
    {
        countKillStreak = false;
    }

    /// <summary>
    /// Clears the streak when no kill landed in a three-second window. For example, with kills at
    /// 1s and 4s, the checks at 3s and 6s see the count change, and the check at 9s resets it.
    /// </summary>
    IEnumerator CountKillStreak()
    {
        while (countKillStreak)
        {
            yield return new WaitForSeconds(3f);
            if (lastKillStreak == killStreak)
            {
                Debug.Log("Reset kill streak");
                killStreak = 0;
                lblKillStreakSubtitle.gameObject.SetActive(false);
                lblKillStreak.gameObject.SetActive(false);
            }

            lastKillStreak = killStreak;
        }
    }
	
    /// <summary>
    /// Restarts the cash label tween, then adds to the obscured cash total and shows the new value.
    /// </summary>
    public void AddCurrentCash(ObscuredInt cash)
    {    
        TweenScale ts = lblCashBtn.GetComponent<TweenScale>();
        ts.ResetToBeginning();
        ts.PlayForward();

        CurrentCash = CurrentCash + cash;
        lblCashBtn.text = CurrentCash.ToString();
    }
    public void SetCash(ObscuredInt cash)
    {
        CurrentCash = cash;
        lblCashBtn.text = CurrentCash.ToString();
    }

	public void AddCurrentKilled()
	{
		CurrentKilledZombies++;
	}

	/// <summary>
	/// Index 0 is always the Unarmed entry added first in LoadWeaponsResources.
	/// </summary>
	public void SelectNoWeapon()
	{
		playerWeapons.SetWeapon(0);
	}

    /// <summary>
    /// Does nothing while CurrentWeponInfo is null, for example before LateUpdate has matched the
    /// weapon, or while a melee weapon is already held.
    /// </summary>
    public void SwitchToMelee()
    {
        if (CurrentWeponInfo != null && CurrentWeponInfo.IsMelee == false)
        {
            playerWeapons.SetWeapon(meleeWeapon);
        }
    }

    void DisableHolster()
    {
    }

    /// <summary>
    /// Places the new mine or grenade 0.9 units to the right or left along world X, and 1.2 units
    /// above the player. The offsets do not follow the player's facing. The prefab has to handle
    /// the Init message, because SendMessage with default options logs an error when nothing
    /// receives it.
    /// </summary>
    public void ThrowExplosive(ExplosionObjectType type)
    {
        SoundManagerWrapper.PlaySound("Katana_swing", 1.0f);

        GameObject explosive = null;

        switch(type)
        {
            case ExplosionObjectType.MINE:
                explosive = Instantiate(GameManager.Instance.Mine);

                if (explosive != null)
                {
                    explosive.transform.position = new Vector3(base.transform.position.x + 0.9f, base.transform.position.y + 1.2f, base.transform.position.z);
                    explosive.SendMessage("Init");
                }
                else
                {
                    Debug.LogError("Explosive prefab is null!");
                }
                break;
            case ExplosionObjectType.GRENADE:
                explosive = Instantiate(GameManager.Instance.Grenade);

                if (explosive != null)
                {
                    explosive.transform.position = new Vector3(base.transform.position.x - 0.9f, base.transform.position.y + 1.2f, base.transform.position.z);
                    explosive.SendMessage("Init");
                }
                else
                {
                    Debug.LogError("Explosive prefab is null!");
                }
                break;
        }
    }

    public void UseMedkit(float amount)
    {
        this.fpsPlayer.HealPlayer(amount);
    }

    /// <summary>
    /// Returns true only when the whole heal fits under the maximum. With 80 of 100 hit points, a
    /// 30-point medkit gives 110, so the result is false.
    /// </summary>
    public bool NeedsMedkit(float amount)
    {
        if (fpsPlayer.hitPoints + amount <= fpsPlayer.maximumHitPoints)
            return true;
        return false;
    }

    /// <summary>
    /// Counts the active ExplodingObjects of the given type in the scene. A new one is allowed only
    /// while that count is below the configured maximum.
    /// </summary>
    public bool CanSpawnNewExplosives(ExplosionObjectType typ)
    {
        ExplodingObject[] eObj = FindObjectsOfType<ExplodingObject>();
        int totalExplosives = 0;
        foreach (var obj in eObj)
        {
            if (obj.ObjectType == typ)
            {
                totalExplosives++;
            }
        }

        Debug.Log("CanSpawnNewExplosives: total explosives " + totalExplosives + " of type " + typ.ToString());
        if (totalExplosives < (int) SaveManager.DefaultValues.MAX_EXPLOSIVES_ON_SCREEN)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// Writes each spawned weapon's current ammo back to its WeaponInfo, using the same name
    /// matching as LoadWeaponsResources.
    /// </summary>
    public void SaveAmmoToInventory()
    {
        foreach(var currWep in newWeapons)
        {
            //This approach not valid if we loose weapons!
            WeaponBehavior wb = currWep.GetComponent<WeaponBehavior>();

            WeaponInfo inf = this.CurrentPlayer.Inventory.Find(el => el.ID.ToLower().Equals(currWep.name.ToLower().Trim())) as WeaponInfo;

            if (inf != null)
            {
                inf.Ammo = wb.ammo;
            }
            else
            {
                if (!currWep.name.Equals(UNARMED))
                {
                    Debug.LogError("LoadWeaponsResources: requested WeaponInfo not found in inventory. Requuested id: " + currWep.name);
                }
            }
        }
    }

    /// <summary>
    /// Returns the price charged, or -1 when there is no current weapon, it is melee, there is no
    /// player, or CheckTransaction fails. Ammo is added before the cash is subtracted.
    /// </summary>
    public int BuyAmmo()
    {
        if (Singleton<PlayerManager>.Instance.CurrentWeponInfo == null || Singleton<PlayerManager>.Instance.CurrentWeponInfo.IsMelee == true || Singleton<PlayerManager>.Instance.CurrentPlayer == null)
        {
            return -1;
        }

        //Check if player has enough money and subtract it
        if (Singleton<PlayerManager>.Instance.CurrentPlayer.CheckTransaction(CoinType.CASH, Singleton<PlayerManager>.Instance.CurrentWeponInfo.AmmoBuyPrice))
        {
            SoundManagerWrapper.PlaySound("pickup_ammo", 0.9f);
            Singleton<PlayerManager>.Instance.AddAmmo(Singleton<PlayerManager>.Instance.CurrentWeponInfo.AmmoBuyAmount);
            Singleton<PlayerManager>.Instance.CurrentPlayer.SubtractCoinFromInstance(CoinType.CASH, Singleton<PlayerManager>.Instance.CurrentWeponInfo.AmmoBuyPrice);
            return Singleton<PlayerManager>.Instance.CurrentWeponInfo.AmmoBuyPrice;
        }
        return -1;
    }

    public void AddAmmo(int amnt)
    {
        if (this.CurrentWeaponBeh != null)
        {
            this.CurrentWeaponBeh.AddAmmo(amnt);
        }
    }

    /// <summary>
    /// Runs after Update, so a weapon switched this frame is picked up. The inventory is searched
    /// only when the active weapon's name differs from the cached info. A failed lookup leaves the
    /// HUD unchanged and retries on the next frame.
    /// </summary>
    void LateUpdate()
    {
        CurrentWeaponBeh = playerWeapons.CurrentWeaponBehaviorComponent;

        if (sprWeapon != null)
        {
            if (CurrentWeponInfo == null || !CurrentWeponInfo.ID.ToLower().Equals(CurrentWeaponBeh.name.ToLower()))
            {
                CurrentWeponInfo = this.CurrentPlayer.Inventory.Find(el => el.ID.ToLower().Equals(CurrentWeaponBeh.name.ToLower())) as WeaponInfo;
                
            }

            if (CurrentWeponInfo != null)
            {
                sprWeapon.spriteName = CurrentWeponInfo.Icon;
                // The sprite is padded 40 units wider and 30 taller than the item's stored sprite
                // size.
                sprWeapon.SetDimensions(CurrentWeponInfo.SpriteSizeX + 40, CurrentWeponInfo.SpriteSizeY + 30);
                lblWeapon.text = CurrentWeponInfo.Name;
            }
        }
    }
}
