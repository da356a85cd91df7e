// Stand-in for Stan's Assets' Android Native utility: opening the store's rating page only logs its URL.
using UnityEngine;

public static class AndroidNativeUtility
{
    public static void OpenAppRatingPage(string url) => Debug.Log("AndroidNative: open rating page " + url);
}
