/*
 * Supplies a random generator for each thread, plus two helpers: an in-place list shuffle and one
 * that detaches every transform under a given one.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public static class ThreadSafeRandom
{
    [ThreadStatic]
    private static System.Random Local;

    public static System.Random ThisThreadsRandom
    {
        // The [ThreadStatic] field starts null on each thread, so each thread builds its own
        // generator on first use.
        get { return Local ?? (Local = new System.Random(DateTime.Now.Millisecond * Environment.TickCount)); }
    }
}
public static class Extension {
    /// <summary>
    /// Fisher-Yates shuffle. Example with three items: n becomes 2 and list[2] swaps with a random
    /// index in 0..2, then n becomes 1 and list[1] swaps with index 0 or 1. Empty and single-item
    /// lists are left unchanged.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = ThreadSafeRandom.ThisThreadsRandom.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    public static void UnparentChildren(this Transform t, bool includeInactive)
	{
		// The array from GetComponentsInChildren also contains t itself, so t is detached from its
		// own parent too.
		Transform[] childs = t.GetComponentsInChildren<Transform>(includeInactive);
		if(childs.Length > 0)
		{
			foreach(Transform child in childs)
			{
				child.parent = null;
			}
		}
	}
}
