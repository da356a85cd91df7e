using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unity adds a Hackable component when this is attached and keeps it from being removed while this
/// remains.
/// </summary>
[RequireComponent(typeof(Hackable))]
public class SliceHandler : AbstractSliceHandler
{
    public virtual void handleSlice(GameObject[] results)
    {
    }

    public virtual bool cloneAlternate(Dictionary<string, bool> hierarchyPresence)
    {
        // each instance can override this to indicate whether or not an alternate should be cloned.
        return true;
    }
}
