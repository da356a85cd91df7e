using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the mission buttons on the map and resets or hides all of them except the one being kept.
/// </summary>
public class UIMap : MonoBehaviour
{
	[SerializeField]
	private TweenAlpha missionAlpha;
	[SerializeField]
	private List<UIMapElement> elements;

	private void Start()
	{
		this.missionAlpha.ResetToBeginning();
		this.missionAlpha.PlayForward();
	}

	/// <summary>
	/// Elements whose MissionID equals the given ID are left untouched, so every element sharing
	/// that ID keeps its state.
	/// </summary>
	public void ResetOthers(string excpetionID)
	{
		foreach (UIMapElement uimapElement in this.elements)
		{
			if (uimapElement.MissionID != excpetionID)
			{
				uimapElement.ResetScale();
				uimapElement.ResetTween();
				uimapElement.SetParticleEffect(false);
			}
		}
	}

	/// <summary>
	/// Like ResetOthers, but it also deactivates every element that is not a tutorial button.
	/// </summary>
	public void HideAllExceptTutorial()
	{
		foreach (UIMapElement uimapElement in this.elements)
		{
			if (uimapElement.ButtonType != MapElementType.TUTORIAL)
			{
				uimapElement.ResetScale();
				uimapElement.ResetTween();
				uimapElement.SetParticleEffect(false);
				uimapElement.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Creates the list on first use and ignores duplicate elements.
	/// </summary>
	public void AddItem(UIMapElement el)
	{
		if (this.elements == null)
		{
			this.elements = new List<UIMapElement>();
		}
		if (!this.elements.Contains(el))
		{
			this.elements.Add(el);
		}
	}
}
