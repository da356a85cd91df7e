/*
 * Brings a level scene into the shared "Game" scene and holds the scene lookup tables. When a
 * level starts with DEBUG_SCENE off, Awake caches its lightmaps, removes the level's own main
 * camera and optional extra object, and detaches the spawn points. It then records the scene name
 * and keeps this object alive while "Game" loads additively on top. In the main menu the object
 * destroys itself in Start, and destroying it clears LastLoadedScene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {
  public const string SCENE_GAME = "Game";
  public const string SCENE_CITY_1 = "City_1_Day";
  public const string SCENE_HOSPITAL = "Hospital_1";
  public const string SCENE_BUNKER_1 = "Bunker_1";

  public const string SCENE_MAINMENU = "MainMenu";
  public const string SCENE_TUTORIAL = "Tutorial";
  public const string SCENE_TUTORIAL_2 = "Tutorial_2";
  public const string SCENE_TEST = "Test";

  public static string LastLoadedScene { get; private set;}
  public bool DEBUG_SCENE;
  public static readonly string[] SCENES;
  public static readonly Dictionary<string, string> ICON_NAMES;
  public static readonly Dictionary<string, string> SCENE_NAMES;
  [SerializeField] private GameObject TO_DESTROY;
  [SerializeField] private GameObject NormalSpawn;
  public static LightmapData[] Lightmaps { get; private set;}


  public float RotationMinX;
  public float RotationMaxX;
  public float LookAtY;

  /// <summary>
  /// ICON_NAMES also covers the two tutorial scenes, while SCENES and SCENE_NAMES list only the
  /// three playable levels.
  /// </summary>
  static LevelManager() {
    SCENES = new string[]{SCENE_CITY_1, SCENE_HOSPITAL, SCENE_BUNKER_1};
    ICON_NAMES = new Dictionary<string, string> {
      { SCENE_CITY_1, "city_1_day" },
      { SCENE_HOSPITAL, "Hospital_2" },
      { SCENE_BUNKER_1, SCENE_BUNKER_1 },
      { SCENE_TUTORIAL, "Hospital_2" },
      { SCENE_TUTORIAL_2, "city_1_day" },
    };

    SCENE_NAMES = new Dictionary<string, string> {
      { SCENE_CITY_1, "RUINED CITY" },
      { SCENE_HOSPITAL, "ABANDONED HOSPITAL" },
      { SCENE_BUNKER_1, "THE BUNKER" },
    };
  }

  void Awake() {
    if (!SceneManager.GetActiveScene().name.Equals(SCENE_GAME) & !DEBUG_SCENE) {
      // Caches the level's lightmaps in a static, so they stay reachable after the Game scene is
      // added.
      Lightmaps = LightmapSettings.lightmaps;
      
      Destroy(Camera.main.gameObject);
      if (TO_DESTROY) {
        Destroy(TO_DESTROY);
      }

      SetSpawnPoints();
      print("SceneManager: scene loaded: " + SceneManager.GetActiveScene().name);
      LastLoadedScene = SceneManager.GetActiveScene().name;
      // Keeps this object through later scene loads, so OnDestroy does not clear LastLoadedScene
      // when the scene changes.
      DontDestroyOnLoad(gameObject);
      SceneManager.LoadSceneAsync(SCENE_GAME, LoadSceneMode.Additive);
    }
  }
    
  public static string GetDefaultScene() {
    return SCENE_TEST;
  }

  public static string GetRandomScene() {
    return SCENES[NGUITools.RandomRange(0, SCENES.Length - 1)];
  }
  
  void SetSpawnPoints() {
    NormalSpawn.transform.UnparentChildren(true);
  }

  void Start() {
    if (SceneManager.GetActiveScene().name.Equals(SCENE_MAINMENU)) {
      Destroy(gameObject);
    }
  }

  /// <summary>
  /// Applies LookAtY and the RotationMinX and RotationMaxX limits to the first SmoothMouseLook
  /// found, and does nothing if there is none.
  /// </summary>
  private void SetCameraRotationLimits() {
    var camera = FindObjectOfType<SmoothMouseLook>();
    if (camera != null) {
      PlayerSpawnPoint spawnPoint = FindObjectOfType<PlayerSpawnPoint>();
      camera.SetInitialLookAt(LookAtY);
      camera.SetAllowedRotation(RotationMinX, RotationMaxX);

    }


  }

  public void SetLastloadedScene(string sceneName) { LastLoadedScene = sceneName; }

  private void OnDestroy() {
    LastLoadedScene = null;
  }
}
