// Stand-in for the blood overlay asset's BleedBehavior: the blood amounts the game sets (the overlay itself is rendering).
using UnityEngine;

public class BleedBehavior : MonoBehaviour
{
    public static float minBloodAmount;
    public static float BloodAmount;
}
