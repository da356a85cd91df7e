/*
 * When created after a scene has been recorded as loaded, hides its object, then three seconds
 * later unloads unused assets, forces a collection and destroys it.
 */
using System;
using UnityEngine;

public class DeleteOnSceneChange : MonoBehaviour
{
    void Awake ()
    {
        if ( !String.IsNullOrEmpty (LevelManager.LastLoadedScene) )
        {
            gameObject.SetActive (false);
            Invoke ("FreeResources", 3f);
        }
    }

    void FreeResources ()
    {
        Resources.UnloadUnusedAssets ();
        GC.Collect();
        Destroy (gameObject);
    }
}
