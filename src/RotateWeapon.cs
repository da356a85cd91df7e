using UnityEngine;

/// <summary>
/// Spins the store's 3-D weapon model around its vertical axis.
/// </summary>
public class RotateWeapon : MonoBehaviour
{
    private const float DEGREES_PER_SECOND = 30f;

    void Update()
    {
        transform.Rotate(0f, DEGREES_PER_SECOND * Time.deltaTime, 0f);
    }
}
