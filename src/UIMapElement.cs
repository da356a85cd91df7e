/*
 * Drives one map button: it records its starting scale and links to its parent UIMap, and on click
 * routes to quest selection or the store and reports progress to the tutorial. UIMap calls its
 * reset methods to restore the other buttons.
 */
using UnityEngine;

public class UIMapElement : MonoBehaviour
{
    private const string BTN_MISSION = "btnMissionMain";
    public MapElementType ButtonType;
    [SerializeField]
    public string MissionID = null;
    [SerializeField]
    private UILabel titleLbl;
    [SerializeField]
    private UIButton thisBtn;
    [SerializeField]
    private UISprite backgroundSprite;
    [SerializeField]
    private ParticleSystem particle;
    [SerializeField]
    private UIMap parent;
    private TweenScale tweenScale;
    public readonly Color32 RED = new Color32(146, 5, 5, 255);
    public readonly Color32 GREY = new Color32(58, 58, 58, 255);
    public readonly Color32 WHITE = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
    /// <summary>
    /// Replaced in Init by the current x scale.
    /// </summary>
    private float BASE_SCALE = 0.787217f;

    private void Start()
    {
        this.Init();
    }

    /// <summary>
    /// Clears MissionID, so an ID set before Init runs is lost, and SetMissionButton has to run
    /// after it.
    /// </summary>
    public void Init()
    {
        MissionID = null;
        this.BASE_SCALE = this.transform.localScale.x;
        this.tweenScale = this.GetComponent<TweenScale>();
        this.backgroundSprite = this.transform.Find("Background").GetComponent<UISprite>();
        this.particle = this.gameObject.GetComponentsInChildren<ParticleSystem>(true)[0];
        this.titleLbl = this.transform.Find("lblTitle").GetComponent<UILabel>();
        // The direct parent must carry a UIMap; the button registers there only if it is active.
        this.parent = this.transform.parent.GetComponent<UIMap>();
        this.thisBtn = this.GetComponent<UIButton>();
        if (this.gameObject.activeSelf)
            this.parent.AddItem(this);
    }

    public void ResetScale()
    {
        // Uses the recorded x scale on all three axes.
        this.transform.localScale = new Vector3(BASE_SCALE, BASE_SCALE, BASE_SCALE);
    }

    public void ResetTween()
    {
        // Rewinds the scale tween without playing it; PlayTween rewinds it and then plays it.
        this.tweenScale.ResetToBeginning();
    }

    public void PlayTween()
    {
        this.tweenScale.ResetToBeginning();
        this.tweenScale.PlayForward();
    }

    public void SetColor(Color32 color)
    {
        this.backgroundSprite.color = color;
        this.thisBtn.defaultColor = color;
        // Sets the button's default colour and applies it at once, so the background and the
        // button states match.
        this.thisBtn.UpdateColor(true);
        this.backgroundSprite.SetDirty();
    }

    public void ResetOthers()
    {
        this.parent.ResetOthers(MissionID);
    }

    private void InitQuests()
    {
        // Runs MenuManager's Init coroutine on this component only when no mission ID is set.
        if (string.IsNullOrEmpty(this.MissionID))
        {
            StartCoroutine(Singleton<MenuManager>.Instance.Init());
        }
    }

    private void OnClick()
    {
        SoundManagerWrapper.PlaySound("ShotgunUIClick", 1f);
        this.InitQuests();
        // Other button types only play the click sound.
        switch (this.ButtonType)
        {
            case MapElementType.QUEST_MAIN:
                Debug.Log("UIMapElement Click: title: " + this.titleLbl.text + " ID: " + this.MissionID);
                Singleton<MenuManager>.Instance.SelectQuest(this, MissionID, true);
                break;
            case MapElementType.TUTORIAL:
                Singleton<MenuManager>.Instance.SelectQuest(this, MissionID, true);
                break;
            case MapElementType.STORE:
                Singleton<MenuManager>.Instance.ShowHideStore();
                break;
        }
        // The tutorial is notified on every click until it is finished, whatever the button type.
        if (!Singleton<UITutorialManager>.Instance.CheckFinished())
        {
            Singleton<UITutorialManager>.Instance.ReceiveAction(Tutorial.TutorialID.IN_MENU_BEGIN_MISSION);
        }
    }

    public void SetParticleEffect(bool enabled)
    {
        this.particle.gameObject.SetActive(enabled);
        this.particle.GetComponent<ParticleSystemRenderer>().material.renderQueue = 3002;
        this.particle.GetComponent<ParticleSystem>().playbackSpeed = 2.5f;
        this.particle.GetComponent<ParticleSystem>().enableEmission = enabled;
        if (enabled)
        {
            this.particle.GetComponent<ParticleSystem>().Play();
        }
    }

    public void SetParticleColor(Color32 color)
    {
        this.particle.GetComponent<ParticleSystem>().startColor = color;
    }

    public void Aktivierung()
    {
        this.gameObject.SetActive(true);
    }

    public void Deaktivierung()
    {
        this.gameObject.SetActive(false);
    }

    public bool IsActive()
    {
        return this.gameObject.activeSelf;
    }

    /// <summary>
    /// An empty ID is logged as an error but still assigned; the title is set only if a label was
    /// found.
    /// </summary>
    public void SetMissionButton(string id, string title, Color32 color)
    {
        if (string.IsNullOrEmpty(id))
        {
            Debug.LogError("UIMapElement: fatal error, id is null or empty!");
        }
        this.MissionID = id;
        if (string.IsNullOrEmpty(this.MissionID))
        {
            Debug.LogError("UIMapElement: fatal error, MissionID is null or empty!");
        }
        if (this.titleLbl != null)
        {
            this.titleLbl.text = title;
            this.titleLbl.color = color;
        }
    }
}
