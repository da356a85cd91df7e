// Stand-in for Stan's Assets' SA_Singleton: the scene's instance of T, created on an object of its own on first use.
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<T>();
            if (instance == null)
            {
                var go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                instance = go.AddComponent<T>();
            }
            return instance;
        }
    }
}

// The game imports this namespace but takes nothing from it; a namespace needs a type to exist in a referenced assembly.
namespace UnionAssets.FLE { static class Placeholder { } }
