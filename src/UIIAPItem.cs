/*
 * A pack tile of the currency store, set up in order: SetParent and Init first, because SetItem
 * writes into the widgets Init finds and a click passes the shown pack to the parent's
 * InitPurchase.
 */
using UnityEngine;

/// <summary>
/// One pack tile of the currency store: its name, amount, price, icon and ribbon; a tap starts the
/// purchase of the pack.
/// </summary>
public class UIIAPItem : MonoBehaviour
{
    private UIIAPManager parent;
    private UILabel lblName;
    private UILabel lblAmount;
    private UILabel lblPrice;
    private UISprite sprIcon;
    private GameObject ribbon;

    public IAP.IAPItem IAPItem { get; private set; }

    public void SetParent(UIIAPManager manager)
    {
        parent = manager;
    }

    /// <summary>
    /// Children are looked up by name, so the tile needs lblName, lblAmount, lblPrice, sprIcon and
    /// sprRibbon.
    /// </summary>
    public void Init()
    {
        lblName = transform.Find("lblName").GetComponent<UILabel>();
        lblAmount = transform.Find("lblAmount").GetComponent<UILabel>();
        lblPrice = transform.Find("lblPrice").GetComponent<UILabel>();
        sprIcon = transform.Find("sprIcon").GetComponent<UISprite>();
        ribbon = transform.Find("sprRibbon").gameObject;
    }

    public void SetItem(IAP.IAPItem item)
    {
        IAPItem = item;
        lblName.text = item.Name;
        // A gold pack of 1000 shows " :gold: 1,000".
        lblAmount.text = Helpers.GetTagByCoin(item.CoinTypeAdded) + Helpers.GetStringWithCommas(item.AmountAdded);
        // Invariant culture keeps the point and two places on any device, e.g. 5 gives "$5.00".
        lblPrice.text = "$" + ((decimal)item.USDPrice).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
        sprIcon.spriteName = item.SpriteSize.Sprite;
        sprIcon.SetDimensions(item.SpriteSize.X, item.SpriteSize.Y);
        ribbon.SetActive(!string.IsNullOrEmpty(item.RibbonText));
        if (ribbon.activeSelf)
        {
            ribbon.GetComponentInChildren<UILabel>().text = item.RibbonText;
        }
    }

    void OnClick()
    {
        parent.InitPurchase(IAPItem);
    }
}
