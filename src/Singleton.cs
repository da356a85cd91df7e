using UnityEngine;

/// <summary>
/// Base of the scene managers: Instance is the scene's object of type T, looked up again once the
/// cached one is destroyed (after a scene change), so it is null where the scene has none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
