using UnityEngine;

/// <summary>
/// Base of the store panel.
/// </summary>
public class UIBaseStore : MonoBehaviour
{
}
