using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Connects the currency store to billing: it initialises the store controller, checks the
/// connection before a purchase and hands each purchase's result back to UIIAPManager.
/// </summary>
public class UIIAPInitalizer : MonoBehaviour, IStoreListener
{
    public static UIIAPInitalizer instance;
    public static IStoreController storeController;

    void Awake()
    {
        instance = this;
    }

    public void InitializePurchasing()
    {
        if (!IsInitialized())
        {
            UnityPurchasing.Initialize(this);
        }
    }

    public bool IsInitialized()
    {
        return storeController != null;
    }

    /// <summary>
    /// Runs on the UIIAPManager that starts it; ends by starting the purchase, or not.
    /// </summary>
    public IEnumerator CheckInternet()
    {
        yield return null;
        FindObjectOfType<UIIAPManager>().BeginPurchase(Application.internetReachability != NetworkReachability.NotReachable);
    }

    public void OnInitialized(IStoreController controller)
    {
        storeController = controller;
    }

    public void ProcessPurchase(string productId, string receipt)
    {
        FindObjectOfType<UIIAPManager>().FinishPurchase(receipt);
    }

    public void OnPurchaseFailed(string productId, PurchaseFailureReason reason)
    {
        UIIAPManager manager = FindObjectOfType<UIIAPManager>();
        manager.LastError = reason.ToString();
        manager.InitPopup(reason == PurchaseFailureReason.UserCancelled ? UIIAPManager.IAPResultPopup.CANCELLED : UIIAPManager.IAPResultPopup.FAILED);
    }
}
