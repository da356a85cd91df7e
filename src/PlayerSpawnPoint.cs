using UnityEngine;

public class PlayerSpawnPoint : MonoBehaviour {


	// Use this for initialization
    private void Awake()
    {
        // Kept across scene loads except when created in the "Game" or "MainMenu" scene.
        if(!Application.loadedLevelName.Equals("Game") & !Application.loadedLevelName.Equals("MainMenu"))
        DontDestroyOnLoad(gameObject);
    }
   
	// Update is called once per frame
	void Update () {

	}
}
