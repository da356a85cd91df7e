// Stand-in for the SmoothMouseLook of this project's modified first-person kit (Realistic FPS Prefab): takes the
// camera's rotation limits and initial look angle the level sets and keeps nothing (no mouse look is run).
using UnityEngine;

public class SmoothMouseLook : MonoBehaviour
{
    public void SetAllowedRotation(float min, float max)
    {
    }

    public void SetInitialLookAt(float lookAt)
    {
    }
}
