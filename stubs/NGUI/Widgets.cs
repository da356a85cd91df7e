// Stand-in of NGUI's widgets (UIWidget, UILabel, UISprite, UITexture) and UIPanel for this project: they keep what the game sets.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] Color tint = Color.white;
    [SerializeField] int drawOrder;

    public Color color { get => tint; set => tint = value; }

    // A widget's own alpha is the alpha of its colour.
    public float alpha
    {
        get => tint.a;
        set { var c = tint; c.a = Mathf.Clamp01(value); tint = c; }
    }

    public int depth { get => drawOrder; set => drawOrder = value; }

    // Nothing is laid out here, so the size is not kept.
    public void SetDimensions(int w, int h) { }

    // NGUI rebuilds its draw calls; nothing is drawn here.
    public void SetDirty() { }
}

public class UILabel : UIWidget
{
    [SerializeField] string shownText = "";

    public string text { get => shownText; set => shownText = value ?? ""; }
}

public class UISprite : UIWidget
{
    [SerializeField] string sprite = "";
    [SerializeField] float fill = 1f;

    public string spriteName { get => sprite; set => sprite = value ?? ""; }
    public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
}

public class UITexture : UIWidget
{
    [SerializeField] Texture texture;

    public Texture mainTexture { get => texture; set => texture = value; }
}

public class UIPanel : MonoBehaviour
{
    [SerializeField] float opacity = 1f;

    public float alpha { get => opacity; set => opacity = Mathf.Clamp01(value); }
}
