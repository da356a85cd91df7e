// Stand-in for Stan's Assets' Ultimate Mobile game services: never signed in unless a test calls UM_GameServiceManager.TestSignIn().
using System;
using UnityEngine;

public enum UM_ConnectionState { DISCONNECTED, CONNECTED }

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
    public static event Action OnPlayerConnected;
#pragma warning disable CS0067 // raised by a sign-out, which never happens here
    public static event Action OnPlayerDisconnected;
#pragma warning restore CS0067

    UM_ConnectionState state = UM_ConnectionState.DISCONNECTED;

    public UM_ConnectionState ConnectionSate => state;

    // Test hook: signs the player in and raises OnPlayerConnected, as a successful sign-in would.
    public static void TestSignIn()
    {
        Instance.state = UM_ConnectionState.CONNECTED;
        OnPlayerConnected?.Invoke();
    }

    public void Connect() => Debug.Log("GameServices: connect (not signed in)");

    public void UnlockAchievement(string id) => Debug.Log("GameServices: unlock achievement " + id);

    public void SubmitScore(string leaderboardId, long score) => Debug.Log("GameServices: submit score " + score + " to " + leaderboardId);

    public void SubmitScore(UM_Leaderboard leaderboard, long score) =>
        SubmitScore(leaderboard == null ? "null" : leaderboard.id, score);

    public void ShowLeaderBoardsUI() => Debug.Log("GameServices: show leaderboards");

    public void ShowAchievementsUI() => Debug.Log("GameServices: show achievements");
}

public class UM_Achievement
{
    public string id;
}

public class UM_Leaderboard
{
    public string id;
}

// The platform settings: every id the game asks for is a configured achievement.
public class UltimateMobileSettings
{
    public static readonly UltimateMobileSettings Instance = new UltimateMobileSettings();

    public UM_Achievement GetAchievementById(string id) => new UM_Achievement { id = id };
}
