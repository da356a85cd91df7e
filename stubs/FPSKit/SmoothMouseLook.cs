// Stand-in for the SmoothMouseLook of this project's modified first-person kit (Realistic FPS Prefab): keeps the
// camera's rotation limits and initial look angle the level sets (no mouse look is run).
using UnityEngine;

public class SmoothMouseLook : MonoBehaviour
{
    public float minimumX = -360f;
    public float maximumX = 360f;
    public float initialLookAt;

    public void SetAllowedRotation(float min, float max)
    {
        minimumX = min;
        maximumX = max;
    }

    public void SetInitialLookAt(float lookAt)
    {
        initialLookAt = lookAt;
    }
}
