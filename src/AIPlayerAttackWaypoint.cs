using UnityEngine;

/// <summary>
/// A level marker: a spawn point that names one sends its zombies here before they attack.
/// </summary>
public class AIPlayerAttackWaypoint : MonoBehaviour
{
}
