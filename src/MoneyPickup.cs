/*
 * A spinning cash pickup that adds its stored amount to the player's cash once per activation.
 * Pickup happens when the player comes within pickup distance, or after a fixed delay that starts
 * on each enable. Both paths go through PickUpItem, which checks the pickedUp flag, shows a
 * floating green amount, and then despawns or destroys the object. OnEnable clears the flag so a
 * pooled object can be reused.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class MoneyPickup : MonoBehaviour
{
    private Transform myTransform;
    private ObscuredInt cashToAdd;

    public AudioClip pickupSound;
    public Texture2D healthPickupReticle;
    [SerializeField] private bool pickedUp;

    private Transform player;
    private Transform pivot;
    private float sqr;
    private HUDText pickupText;
    public bool removeOnUse = true;

    private void Start()
    {
        player = PlayerManager.Instance.transform;
        myTransform = transform;
        pickedUp = false;
    }


    /// <summary>
    /// Runs only while pickupText is null, so a reused pooled object keeps the same label, which
    /// follows the "Pivot" child.
    /// </summary>
    private void InitCashHUDText()
    {
        pivot = transform.Find("Pivot");
        GameObject newObject = NGUITools.AddChild(HUDManager.Instance.gameObject, HUDManager.Instance.HUDTextPrefab);
        pickupText = newObject.GetComponent<HUDText>();
        pickupText.fontSize = 50;
        newObject.AddComponent<UIFollowTarget>().target = pivot;
    }

    public void SetCash(int cash)
    {
        cashToAdd = cash;
    }

    private void OnEnable()
    {
        pickedUp = false;
        if (pickupText == null) InitCashHUDText();
        player = PlayerManager.Instance.transform;
        myTransform = transform;

        StartCoroutine(PickupIfNotPickedUp());
    }

    private void OnDisable()
    {
        StopCoroutine(PickupIfNotPickedUp());
    }

    private void OnDestroy()
    {
        StopCoroutine(PickupIfNotPickedUp());
    }

    private IEnumerator PickupIfNotPickedUp()
    {
        // After the delay, the pickup happens wherever the player is.
        yield return new WaitForSeconds(SaveManager.DefaultValues.TIME_TO_AUTO_PICKUP);

        if (!pickedUp)
        {
            PickUpItem();
        }
    }

    private void LateUpdate()
    {
        if (GameManager.Instance.IsPaused || PlayerManager.Instance.IsDead) return;

        if (!pickedUp && player)
        {
            // Spins 120 degrees per second around its local X axis.
            myTransform.Rotate(new Vector3(Time.deltaTime*120.0f, 0, 0));
            bool isWithinDistance = DistanceTools.IsWithinDistance(myTransform, player, GameManager.PickupDistance, out sqr);

            if (isWithinDistance && !pickedUp)
            {
                PickUpItem();
                pickedUp = true;
            }
        }
    }

    private void PickUpItem()
    {
        // If the timed pickup fires while the game is paused or the player is dead, it does
        // nothing, and the coroutine ends without retrying.
        if (GameManager.Instance.IsPaused || PlayerManager.Instance.IsDead) return;
        if (pickedUp) return;
        
        PlayerManager.Instance.AddCurrentCash(cashToAdd);
        pickupText.Add(" :cash: " + cashToAdd.ToString(), Color.green, -1.2f);

        if (pickupSound)
        {
            SoundManagerWrapper.PlaySound("cash-register-open-01", 1f);
        }

        pickedUp = true;

        if (removeOnUse)
        {
            // If despawning to the "Pickups" pool throws, the object is destroyed instead.
            try
            {
                SpawnPoolWrapper.Despawn("Pickups", transform);
            }
            catch (System.Exception)
            {
                Destroy(gameObject);
            }
        }
    }
}
