// Stand-in of NGUI's UIGrid, UIScrollView, UIDragScrollView, UICenterOnChild and UICenterOnClick for this project.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    // Lays the active children out in sibling order along x, 200 apart.
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (child == null || !child.gameObject.activeSelf) continue;
            child.localPosition = new Vector3(i * 200f, 0f, 0f);
            i++;
        }
    }

    void Start() => Reposition();
}

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    // Raised by the host when it simulates a drag (nothing is dragged here).
    public OnDragNotification onDragStarted;
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void OnEnable() => FindScrollView();
    void Start() => FindScrollView();

    void FindScrollView()
    {
        for (var t = transform.parent; scrollView == null && t != null; t = t.parent) scrollView = t.GetComponent<UIScrollView>();
    }
}

// Centres one of its children: the centred object changes at once, onFinished runs once the (virtual) spring has settled,
// a quarter second of unscaled time later, from this component's Update.
public class UICenterOnChild : MonoBehaviour
{
    public System.Action onFinished;

    GameObject centred;
    bool settling;
    float settleLeft;

    public GameObject centeredObject => centred;

    public void CenterOn(Transform target)
    {
        if (target == null) return;
        centred = target.gameObject;
        settling = true;
        settleLeft = 0.25f;
    }

    void Update()
    {
        if (!settling) return;
        settleLeft -= Time.unscaledDeltaTime;
        if (settleLeft > 0f) return;
        settling = false;
        onFinished?.Invoke();
    }
}

// A tapped tile is centred by the UICenterOnChild above it.
public class UICenterOnClick : MonoBehaviour
{
    void OnClick()
    {
        for (var t = transform.parent; t != null; t = t.parent)
        {
            var center = t.GetComponent<UICenterOnChild>();
            if (center != null) { center.CenterOn(transform); return; }
        }
    }
}
