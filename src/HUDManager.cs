/*
 * Shows short floating HUD texts. It uses the HUDText child found in Start, a separately
 * serialized headshot text, or a HUDText passed in by the caller. Each helper fixes the color, and
 * where the message needs it, a prefix and a font size of 35.
 */
using UnityEngine;

public class HUDManager : Singleton<HUDManager> {

	const string TEST_BAR = "HealthBarTest";

	private HUDText text;
	[SerializeField]private HUDText headshot;

	public GameObject HealthBar;
	public GameObject HUDTextPrefab;

	void Start () {
		// The child lookup happens in Start, so the helpers that use text need Start to have run
		// first.
		text = GetComponentInChildren<HUDText>();
	}

	public void AddTextCash(string amnt)
	{
		text.Add(amnt, Color.green, 0f);
	}

	/// <summary>
	/// Writes to the caller's HUDText, not the manager's own. The font size is reset to 35 on every
	/// call.
	/// </summary>
	public void AddUITextCash(string sign, ref HUDText txt, string amnt)
	{
		txt.fontSize = 35;
		txt.Add(sign + " :cash: " + amnt, Color.green, 0f);
	}

    public void AddUITextNoFunds(ref HUDText txt, string msg)
    {
        txt.fontSize = 35;
        txt.Add(msg, Color.red, 0f);
    }

	/// <summary>
	/// Moves the text's parent object under the given transform's parent and sets this manager 5
	/// units above that transform's local position before adding the entry.
	/// </summary>
	public void AddUITextCash(string sign, Transform parent, string amnt)
	{
		text.transform.parent.parent = parent.parent;
		this.transform.localPosition = new Vector3(parent.localPosition.x, parent.localPosition.y + 5, parent.localPosition.z);

		text.fontSize = 35;
		text.Add(sign + " :cash: " + amnt, Color.green, 0f);
	}

	public void AddUITextGold(string sign, Transform parent, string amnt)
	{
		text.transform.parent.parent = parent.parent;
		this.transform.localPosition = new Vector3(parent.localPosition.x, parent.localPosition.y + 5, parent.localPosition.z);

		text.fontSize = 35;
		text.Add(sign + " :gold: " + amnt, SaveManager.Colors.COLOR_GOLD, 0f);
	}

	public void AddTextHealth(string amnt)
	{
		text.Add(amnt, Color.white, 0f);
	}

	public void AddTextHeadShot()
	{
		// The headshot message shows the reward amount from SaveManager.DefaultValues.
		headshot.Add (":headshot: HEADSHOT  $" + SaveManager.DefaultValues.HEADSHOT_REWARD, Color.red, 0f);
	}

	public void AddTextAmmo(string amnt)
	{
		text.Add(amnt, Color.grey, 0f);
	}
}
