using UnityEngine;

/// <summary>
/// Marker component with no behavior of its own.
/// </summary>
public class BarrellSpawnPoint : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }
}
