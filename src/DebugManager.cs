/*
 * Handles clicks on debug buttons by switching on the clicked GameObject's own name, so one script
 * on each button picks its action from that button's name. Coin cases add gold or cash to the
 * current player, save the player and refresh the menu stats, while the XP and achievement cases
 * push progress through MenuManager. SpawnBlood and SpawnRagdol instantiate the assigned prefabs
 * at a scene object's position.
 */
using UnityEngine;

public class DebugManager : MonoBehaviour
{
    public ExplodeRigidbody exp;
    public BodyParts enemy;
    public GameObject Ragdoll;
    public GameObject RagdollLoc;
    public GameObject Blood;

    private void OnClick ()
    {
        WeaponInfo w = null;

        // Renaming a button in the scene disconnects it from its case here.
        switch ( transform.gameObject.name )
        {
            case "btnRigid":
                exp.Expldoe2 ();
                break;
            case "btnRagdoll":
                break;
            case "btnScrn":
                // Hides the first label found on this button or its children.
                GetComponentInChildren <UILabel> ().gameObject.SetActive (false);
                break;
            case "btnAddGold":
                // Coin grants run only in debug builds, unlike the XP case below.
                if ( Debug.isDebugBuild )
                {
                    Singleton<MenuManager>.Instance.CurrentPlayer.AddCoinToInstance (CoinType.GOLD, 100);
                    Singleton<MenuManager>.Instance.CurrentPlayer.SaveInstanceToDisk ();
                    Singleton<MenuManager>.Instance.RefreshStats ();
                }

                break;
            case "btnAddGeldDebug":
                if ( Debug.isDebugBuild )
                {
                    Singleton<MenuManager>.Instance.CurrentPlayer.AddCoinToInstance (CoinType.GOLD, 1000);
                    Singleton<MenuManager>.Instance.CurrentPlayer.SaveInstanceToDisk ();
                    Singleton<MenuManager>.Instance.RefreshStats ();
                }

                break;
            case "btnAddCashDbg":
                if ( Debug.isDebugBuild )
                {
                    Singleton<MenuManager>.Instance.CurrentPlayer.AddCoinToInstance (CoinType.CASH, 100000);
                    Singleton<MenuManager>.Instance.CurrentPlayer.SaveInstanceToDisk ();
                    Singleton<MenuManager>.Instance.RefreshStats ();
                }

                break;
            case "btnAddCash":
                if ( Debug.isDebugBuild )
                {
                    Singleton<MenuManager>.Instance.CurrentPlayer.AddCoinToInstance (CoinType.CASH, 250000);
                    Singleton<MenuManager>.Instance.CurrentPlayer.SaveInstanceToDisk ();
                    Singleton<MenuManager>.Instance.RefreshStats ();
                }

                break;
            case "btnXPAdd":
                // The level check runs after adding 1000 XP and before saving to disk.
                Singleton<MenuManager>.Instance.CurrentPlayer.AddStatToInstance (UserStat.XP, 1000);
                Singleton<MenuManager>.Instance.CurrentPlayer.CheckNextLevelUp ();
                Singleton<MenuManager>.Instance.CurrentPlayer.SaveInstanceToDisk ();
                break;
            case "btnAddAchievementHeadshot":
                break;
            case "btnAddAchievementKillUsingWeapon":
                break;
            case "btnAddAchievementUpgrade":
                    // Finds the inventory item with ID PKM; the as cast yields null if it is
                    // missing or not a WeaponInfo, and that value is passed on unchanged.
                    w = Singleton<MenuManager>.Instance.CurrentPlayer.Inventory.Find (el => el.ID == "PKM") as WeaponInfo;
                    Singleton<MenuManager>.Instance.CurrentPlayer.AchievementMan.IncrementProgress (Achievements.AchievementRequiredProperty.UPGRADE_WEAPON_TO_LVL, w, 5);
                    Singleton<MenuManager>.Instance.MainStore.SaveStats ();

                break;
            case "btnAddAchievementUpgrade2":
                    // Adds 100000 toward the total-cash-earned property, then saves stats through
                    // the main store.
                    Singleton<MenuManager>.Instance.CurrentPlayer.AchievementMan.IncrementProgress (Achievements.AchievementRequiredProperty.TOTAL_CASH_EARNED, 100000);
                    Singleton<MenuManager>.Instance.MainStore.SaveStats ();

                break;
            case "btnAddDaily":
                break;
        }
    }

    public void SpawnBlood()
    {
        // Spawns at the Ragdoll object's position with no rotation, not at RagdollLoc.
        GameObject.Instantiate (this.Blood, Ragdoll.transform.position, Quaternion.identity);
    }

    void SpawnRagdol ()
    {
        GameObject.Instantiate (Ragdoll, RagdollLoc.transform.position, Quaternion.identity);
    }

    void Start ()
    {
    }
}
