using UnityEngine;

/// <summary>
/// Shows a number on a badge by enabling the parent object, and hides the badge by disabling it.
/// </summary>
public class UINotification : MonoBehaviour
{
    private UILabel lblNotification;

    private void Start()
    {
        this.lblNotification = this.GetComponent<UILabel>();
    }

    public void SetNotification(int number)
    {
        this.transform.parent.gameObject.SetActive(true);
        // Looks up the label here too in case this runs before Start.
        if (this.lblNotification == null)
        {
            this.lblNotification = this.GetComponent<UILabel>();
        }
        this.lblNotification.text = number.ToString();
    }

    public void DisableNotification()
    {
        this.transform.parent.gameObject.SetActive(false);
    }
}
