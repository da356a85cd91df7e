// Stand-in of NGUI's UIButton, UIToggle, UISlider and UICamera for this project: taps run the wired EventDelegates, values fire onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] Color restColour = Color.white;
    [SerializeField] bool restColourSet;
    [SerializeField] string restSprite;

    // The colour the button's own widget rests at; until set, that widget's colour.
    public Color defaultColor
    {
        get
        {
            if (restColourSet) return restColour;
            var w = GetComponent<UIWidget>();
            return w != null ? w.color : restColour;
        }
        set { restColour = value; restColourSet = true; }
    }

    // No hover/press tint is animated here: the widget on the button's object takes the default colour.
    public void UpdateColor(bool instant)
    {
        var w = GetComponent<UIWidget>();
        if (w != null) w.color = defaultColor;
    }

    // Setting it also sets the sprite on the button's object, as NGUI shows the normal sprite at rest.
    public string normalSprite
    {
        get
        {
            if (restSprite != null) return restSprite;
            var s = GetComponent<UISprite>();
            return s != null ? s.spriteName : null;
        }
        set
        {
            restSprite = value;
            var s = GetComponent<UISprite>();
            if (s != null) s.spriteName = value;
        }
    }

    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            var c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
        set
        {
            var c = GetComponent<Collider>();
            if (c != null) c.enabled = value;
            enabled = value;
        }
    }

    // The host delivers a tap as OnPress(true), OnPress(false), OnClick.
    void OnClick()
    {
        if (!isEnabled) return;
        EventDelegate.Execute(onClick);
    }
}

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] bool heldValue;

    // Setting a different value runs onChange with current set to this toggle.
    public bool value
    {
        get => heldValue;
        set
        {
            if (heldValue == value) return;
            heldValue = value;
            var previous = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = previous; }
        }
    }

    void OnClick()
    {
        if (enabled) value = !value;
    }
}

public class UISlider : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] float heldValue = 1f;

    // 0..1; setting a different value runs onChange.
    public float value
    {
        get => heldValue;
        set
        {
            float v = Mathf.Clamp01(value);
            if (heldValue == v) return;
            heldValue = v;
            EventDelegate.Execute(onChange);
        }
    }
}

// NGUI's event camera; the host delivers the touches, so nothing is done here.
public class UICamera : MonoBehaviour
{
}
