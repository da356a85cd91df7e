// Stand-in for Limb Hacker's Hackable and AbstractSliceHandler components: they mark an object as sliceable, nothing is cut.
using UnityEngine;

public class Hackable : MonoBehaviour
{
}

// Declares no handleSlice/cloneAlternate: the game's SliceHandler declares its own.
public abstract class AbstractSliceHandler : MonoBehaviour
{
}
