/*
 * Acts as a store menu tab that recolors itself when selected and, on click, switches the main
 * store view or opens the purchase screen depending on its GameObject name. Init must run before
 * anything else, since it caches the sprites, label, button and the UITabManager on the parent;
 * that manager calls Init on every child tab. Selecting a tab marks it active, colors it and asks
 * the manager to deactivate its siblings. Activate also plays a click sound and runs the tab's
 * action, while ActivateWithoutExecute does neither.
 */
using UnityEngine;

public class UITab : MonoBehaviour
{

    private const string BG = "Background";
    private const string BG2 = "Background/Sprite 2";

    public bool IsActive
    {
        get;
        private set;
    }

    private UISprite bg;
    private UISprite bg2;
    private UILabel lbl;
    private UIButton btn;
    private UITabManager parent;

    public void Init()
    {
        // Each of these children must exist under the tab, or the chained GetComponent call fails.
        bg = transform.Find(BG).GetComponent<UISprite>();
        lbl = transform.Find("lblTab").GetComponent<UILabel>();
        bg2 = transform.Find(BG2).GetComponent<UISprite>();
        btn = GetComponent<UIButton>();
        // The direct parent must carry the UITabManager, because DeactivateOthers forwards to it.
        parent = transform.parent.GetComponent<UITabManager>();
        IsActive = false;
    }

    void OnClick()
    {
        // A click on the already active tab does nothing, so the sound and the action are not
        // repeated.
        if (!IsActive)
        {
            Activate();
        }
    }

    /// <summary>
    /// Shows the tab as selected while leaving the store view, tutorial and sound untouched.
    /// </summary>
    public void ActivateWithoutExecute()
    {
        IsActive = true;
        SetColor(true);
        DeactivateOthers();
    }
    /// <summary>
    /// Activate this instance and execute a default action.
    /// </summary>
    public void Activate()
    {
        SoundManagerWrapper.PlaySound("ShotgunUIClick", 1f);
        IsActive = true;
        SetColor(true);
        DeactivateOthers();
        ExecuteAction();
    }

    /// <summary>
    /// Deactivate this instance.
    /// </summary>
    public void Deactivate()
    {
        SetColor(false);
        IsActive = false;

    }

    /// <summary>
    /// Deactivates the others.
    /// </summary>
    void DeactivateOthers()
    {
        parent.DeactivateOthers(this);
    }

    /// <summary>
    /// Executes the action.
    /// </summary>
    void ExecuteAction()
    {
   
        // The cases match the UITabManager name constants; any other name, such as the settings
        // tab, only changes color.
        switch (gameObject.name)
        {
            case "btnTabWeapons":

                // The ShowView coroutine is started only when the store would actually change
                // view.
                if (Singleton<MenuManager>.Instance.MainStore.CurrentView != StoreView.WEAPONS)
                {
                    StartCoroutine(Singleton<MenuManager>.Instance.MainStore.ShowView(StoreView.WEAPONS));
                }
                break;
            case "btnTabItems":
                if (Singleton<MenuManager>.Instance.MainStore.CurrentView != StoreView.ITEMS)
                {
                    StartCoroutine(Singleton<MenuManager>.Instance.MainStore.ShowView(StoreView.ITEMS));
                }

                // The tutorial step is reported only while the tutorial is unfinished and in its
                // store part.
                if (Singleton<UITutorialManager>.Instance.CheckFinished() == false & Singleton<UITutorialManager>.Instance.CheckPartStore() == true)
                {
                    Singleton<UITutorialManager>.Instance.ReceiveAction(Tutorial.TutorialID.IN_MENU_CLICK_SWITCH_TO_ITEMS);
                }
                break;

            case "btnTabBoosts":
                if (Singleton<MenuManager>.Instance.MainStore.CurrentView != StoreView.BOOSTS)
                {
                    StartCoroutine(Singleton<MenuManager>.Instance.MainStore.ShowView(StoreView.BOOSTS));
                }
                break;

            case "btnTabGoldStore":
                FindObjectOfType<UIIAPManager>().Show(CoinType.GOLD, false);
               
                break;

            case "btnTabCashStore":
                FindObjectOfType<UIIAPManager>().Show(CoinType.CASH, false);
                break;

            default:
                break;


        }
    }

    /// <summary>
    /// Sets the color if is active or not.
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    void SetColor(bool active)
    {
        // Active tabs are black with gold text, and inactive tabs are green with white text. The
        // button's default color is set as well, so its own tinting settles on the tab's state
        // color.
        if (active)
        {
            bg.color = SaveManager.Colors.COLOR_BLACK;
            lbl.color = SaveManager.Colors.COLOR_GOLD;
            bg2.color = SaveManager.Colors.COLOR_BLACK;
            btn.defaultColor = SaveManager.Colors.COLOR_BLACK;
            btn.UpdateColor(true);
            bg.SetDirty();
            bg2.SetDirty();
        }
        else
        {
            bg.color = SaveManager.Colors.COLOR_GREEN;
            lbl.color = SaveManager.Colors.COLOR_WHITE;
            bg2.color = SaveManager.Colors.COLOR_GREEN;
            btn.defaultColor = SaveManager.Colors.COLOR_GREEN;
            btn.UpdateColor(true);
            bg.SetDirty();
            bg2.SetDirty();
        }
    }
}
