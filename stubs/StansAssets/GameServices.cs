// Stand-in for Stan's Assets' game services (Ultimate Mobile, Google Play, Android Native): one connection, signed out unless GooglePlayConnection.PlayerSignedIn is set; leaderboards, achievements, sharing and notifications are logged.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayResult
{
    public GooglePlayResult(bool isSucceeded, string message) { IsSucceeded = isSucceeded; Message = message; }
    public bool IsSucceeded { get; private set; }
    public string Message { get; private set; }
}

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
    /// <summary>Set by a test when a player is signed in on the device; Connect fails otherwise.</summary>
    public static bool PlayerSignedIn;

    public static event Action<GPConnectionState> ActionConnectionStateChanged = delegate { };

    public GPConnectionState State { get; private set; }

    public void Connect()
    {
        if (State == GPConnectionState.STATE_CONNECTED) return;
        // Sign-in is decided at once from PlayerSignedIn, and both state-change events fire before
        // Connect returns; Google Play Games signs in asynchronously and reports its result later.
        Debug.Log("GooglePlayConnection: sign-in " + (PlayerSignedIn ? "succeeded" : "failed"));
        SetState(PlayerSignedIn ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED);
    }

    public void Disconnect()
    {
        SetState(GPConnectionState.STATE_DISCONNECTED);
    }

    void SetState(GPConnectionState state)
    {
        State = state;
        ActionConnectionStateChanged(state);
        UM_GameServiceManager.Instance.OnConnectionStateChanged(state);
    }
}

public class GooglePlayManager : Singleton<GooglePlayManager>
{
    public static event Action<GooglePlayResult> ActionAchievementsLoaded = delegate { };

    public List<string> Achievements = new List<string>();
}

public class UM_GameServiceManager : Singleton<UM_GameServiceManager>
{
    public static event Action OnPlayerConnected = delegate { };
    public static event Action OnPlayerDisconnected = delegate { };

    public bool IsConnected { get { return Singleton<GooglePlayConnection>.Instance.State == GPConnectionState.STATE_CONNECTED; } }

    public void Connect() { Singleton<GooglePlayConnection>.Instance.Connect(); }

    internal void OnConnectionStateChanged(GPConnectionState state)
    {
        if (state == GPConnectionState.STATE_CONNECTED) OnPlayerConnected();
        else OnPlayerDisconnected();
    }

    /// <summary>
    /// These only write to the log: no leaderboard UI opens, no score is posted and no achievement
    /// is unlocked on any service.
    /// </summary>
    public void ShowLeaderBoardsUI() { Debug.Log("UM_GameServiceManager: leaderboards UI" + (IsConnected ? "" : " (not connected)")); }

    public void SubmitScore(string leaderboardId, long score) { Debug.Log("UM_GameServiceManager: submit score " + score + " to " + leaderboardId); }

    public void UnlockAchievement(string achievementId) { Debug.Log("UM_GameServiceManager: unlock achievement " + achievementId); }
}

public class UM_NotificationController : Singleton<UM_NotificationController>
{
    int lastId;

    /// <summary>Returns the new notification's id, never 0.</summary>
    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        lastId++;
        Debug.Log("UM_NotificationController: notification " + lastId + " in " + seconds + " s: " + title + " - " + message);
        return lastId;
    }

    public void CancelLocalNotification(int id) { Debug.Log("UM_NotificationController: cancel notification " + id); }
}

public static class UM_ShareUtility
{
    public static void ShareMedia(string caption, string message, Texture2D texture)
    {
        Debug.Log("UM_ShareUtility: share " + caption + ": " + message + (texture == null ? "" : " with an image"));
    }
}

public static class AndroidNativeUtility
{
    public static void OpenAppRatingPage(string url) { Debug.Log("AndroidNativeUtility: open rating page " + url); }
}
