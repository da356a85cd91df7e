/*
 * Spawns zombies either once, shortly after Init, or repeatedly every Delay seconds, pulling each
 * spawn action from GameManager's queue. GameManager loads the prefab asynchronously with this
 * point passed in, and ContinueSpawn places and configures the resulting zombie. Repeating points
 * check GameManager.IsSpawning before spawning; it is set when a spawn starts and cleared one
 * second after ContinueSpawn, so those points take turns.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemySpawnPoint : MonoBehaviour
{
    public float Delay;
    public ZombieType ZombieType;
    public bool SpawnOnceOnStart = false;

    [SerializeField]
    private AIPlayerAttackWaypoint overrideWaypoint;

    [SerializeField]
    private GameObject zombieTransf;

    private string enemyPrefabName;

    private Transform myTransf;

    private bool spawn;


    void Awake ()
    {
        try
        {
            myTransf = transform;
            // Pins the point at height 1 while keeping its x and z.
            myTransf.position = new Vector3 (myTransf.position.x, 1f, myTransf.position.z);

            // Detaches the parent from its own parent, then this point from the parent; with no
            // parent the access throws and the empty catch skips it.
            myTransf.parent.parent = null;
            myTransf.parent = null;

        }
        catch ( Exception )
        {
        }

        // Outside the main menu the point survives scene loads.
        if ( SceneManager.GetActiveScene ().name != "MainMenu" )
            DontDestroyOnLoad (gameObject);
    }

    public void Init ()
    {
        spawn = true;

        if ( SpawnOnceOnStart )
        {
            Invoke ("SpawnFromCached", 1f);
        }
        
        else
        {
            StartCoroutine (Spawn ());
        }
    }

    IEnumerator Spawn ()
    {
        while ( spawn )
        {
            yield return new WaitForSeconds (Delay);

            if ( !Singleton<GameManager>.Instance.IsPaused && !Singleton<PlayerManager>.Instance.IsDead )
            {
                // Spawns only while fewer than 5 enemies exist and GameManager does not report
                // enough already.
                if ( !SpawnOnceOnStart && Singleton<GameManager>.Instance.EnemiesList.Count < 5 & !Singleton<GameManager>.Instance.IsEnoughEnemiesAlready () )
                {
                    if ( !Singleton<GameManager>.Instance.IsSpawning )
                    {
                        SpawnFromCached ();
                    }
    
                    else
                    {
                        Debug.Log ("EnemySpawnPoint.Spawn(): Other spawn point is now spawning, will wait 1000ms + delay of " + Delay.ToString ());
                    }
                }
            }
        }
    }

    void KillSelf ()
    {
        spawn = false;
        Destroy (gameObject);
    }

    IEnumerator FinishedSpawning ()
    {
        yield return new WaitForSeconds (1f);
        Singleton<GameManager>.Instance.IsSpawning = false;
    }


    void SpawnFromCached ()
    {
        if ( Singleton<GameManager>.Instance.SpawnQueue == null )
        {
            Debug.LogError ("SpawnFromCached: spawn queue is null!");
            return;
        }

        
        SpawnAction action = Singleton<GameManager>.Instance.GetNextEnemyFromQueue ();

        if ( action == null )
        {
            Debug.LogError ("EnemySpawnPoint fatal error: spawn action is null!");
            return;
        }

        // The prefab load runs as a coroutine on this component, receiving the action and this
        // point.
        StartCoroutine (Singleton<GameManager>.Instance.GetZombiePrefabFromResourcesAsync (action, this));

        // Once-mode points neither check nor take the shared flag, so they spawn regardless of
        // other points.
        if ( !SpawnOnceOnStart )
            Singleton<GameManager>.Instance.IsSpawning = true;
    

    }

    public void ContinueSpawn (ref  GameObject obj, SpawnAction action)
    {
        var start = DateTime.Now;

        GameObject zomb = obj;
        zomb.transform.position = new Vector3 (myTransf.position.x, myTransf.position.y, myTransf.position.z);
        zomb.transform.localRotation = myTransf.localRotation;
        zomb.SetActive (true);
        zomb.GetComponent <AIZombie> ().Init ();
        zomb.GetComponent <AIZombie> ().SetStats (action.Health, action.Damage, action.MoveSpeed, action.PauseFor, action.HeadshotBoost, SpawnOnceOnStart);

        if ( overrideWaypoint != null )
            zomb.GetComponent <AIZombie> ().SetWaypoint (overrideWaypoint);

        // A once-mode point destroys itself 4 seconds after its single spawn, which also clears
        // the spawn flag.
        if ( SpawnOnceOnStart )
            Invoke ("KillSelf", 4f);

        Helpers.DebugLogTime (start, "EnemySpawnPoint: Spawn from cached");

        if ( !SpawnOnceOnStart )
            StartCoroutine (FinishedSpawning ());
    }
}
