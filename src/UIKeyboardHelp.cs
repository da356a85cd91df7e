/*
 * Hides this help object on click and resumes the game.
 */
using UnityEngine;

public class UIKeyboardHelp : MonoBehaviour
{
	public void OnClick()
	{
		base.gameObject.SetActive(false);
		Singleton<GameManager>.Instance.ResumeGame(false);
	}
}
