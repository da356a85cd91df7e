// Stand-in of NGUI's widgets (UIWidget, UILabel, UISprite, UITexture) and UIPanel for this project: they keep what the game sets.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] Color mColor = Color.white;
    [SerializeField] int mDepth;

    public Color color { get => mColor; set => mColor = value; }

    // A widget's own alpha is the alpha of its colour.
    public float alpha
    {
        get => mColor.a;
        set { var c = mColor; c.a = Mathf.Clamp01(value); mColor = c; }
    }

    public int depth { get => mDepth; set => mDepth = value; }

    // Nothing is laid out here, so the size is not kept.
    public void SetDimensions(int w, int h) { }

    // NGUI rebuilds its draw calls; nothing is drawn here.
    public void SetDirty() { }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";

    public string text { get => mText; set => mText = value ?? ""; }
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";
    [SerializeField] float mFillAmount = 1f;

    public string spriteName { get => mSpriteName; set => mSpriteName = value ?? ""; }
    public float fillAmount { get => mFillAmount; set => mFillAmount = Mathf.Clamp01(value); }
}

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;

    public Texture mainTexture { get => mTexture; set => mTexture = value; }
}

public class UIPanel : MonoBehaviour
{
    [SerializeField] float mAlpha = 1f;

    public float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }
}
