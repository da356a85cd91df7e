// Stand-in of NGUI's NGUITools for this project: AddChild and RandomRange.
using UnityEngine;

public static class NGUITools
{
    // A copy of prefab under parent: local position zero, no rotation, scale one, the parent's layer, the prefab's name.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = parent != null ? Object.Instantiate(prefab, parent.transform) : Object.Instantiate(prefab);
        go.name = prefab.name;
        if (parent != null)
        {
            var t = go.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    // Both bounds inclusive.
    public static int RandomRange(int min, int max) => min >= max ? min : Random.Range(min, max + 1);
}
