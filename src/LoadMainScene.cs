/*
 * Starts loading the main menu scene asynchronously as soon as this object wakes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMainScene : MonoBehaviour {
  private void Awake() {
    SceneManager.LoadSceneAsync("MainMenu");
  }
}
