/*
 * Wraps one UILabel on this object or its children. The label is looked up lazily on enable and
 * again before each write, so the text setters work even before OnEnable has run.
 */
using UnityEngine;

public class StoreLabel : MonoBehaviour
{
    UILabel label;


    void OnEnable()
    {
        SetLabel();
    }

    void SetLabel()
    {
        //if not found, search through all children
        if (label == null)
            label = GetComponentInChildren<UILabel>();

        //if not found, try the GameObject itself
        if (label == null)
            label = GetComponent<UILabel>();
    }

    public void SetLabelText(int number)
    {
        SetLabel();
        label.text = number.ToString();
    }

    public void SetLabelText(string text)
    {
        // Unlike the int overload, this one also activates the object.
        SetLabel();
        Aktivierung();
        label.text = text;
    }

    #region Aktivierung

    public void Aktivierung()
    {
        SetLabel();
        gameObject.SetActive(true);
    }

    public void Deaktivierung()
    {
        gameObject.SetActive(false);
    }

    #endregion
}
