// Stand-in for iTween: the FloatUpdate helper the game calls (one frame's step of a value toward a target).
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static float FloatUpdate(float currentValue, float targetValue, float speed)
    {
        float diff = targetValue - currentValue;
        return currentValue + diff * speed * Time.deltaTime;
    }
}
