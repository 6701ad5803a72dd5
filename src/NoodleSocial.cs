/*
 * Sets up Google Play Games as the backend for Unity's Social API, then offers static helpers to
 * sign in or out, report achievements and open the platform UIs. Activate runs in Start before any
 * Social call, so those calls reach Play Games. Sign-in results are broadcast through
 * OnAuthChangedEvent, and whether to sign in automatically at startup is stored in PlayerPrefs
 * under "AUTOSIGNIN".
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;
using UnityEngine;

public class NoodleSocial : MonoBehaviour
{
    /// <summary>
    /// Raised with false right after sign-out, or with the asynchronous result of an Authenticate
    /// call; the null checks skip raising it when nothing is subscribed.
    /// </summary>
    public static event Action<bool> OnAuthChangedEvent;

    public void Start()
    {
        PlayGamesClientConfiguration config =
			new PlayGamesClientConfiguration.Builder ().Build ();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
        DontDestroyOnLoad(base.gameObject);
		if (ShouldAutoSignIn())
        {
            Authenticate();
            
        }
         DontDestroyOnLoad(base.gameObject);
    }
    public static void SignInSignOut()
    {
        if (IsAuthenticated())
        {
            PlayGamesPlatform.Instance.SignOut();
            if (OnAuthChangedEvent != null){
               
              OnAuthChangedEvent(false);
            }
        }
        else
        {
            Authenticate();
        }
    }

    public static void Authenticate()
    {
		Social.localUser.Authenticate((bool succesfullySignedIn) =>
		{
            Debug.Log("[NoodleSocial] authenticated success: " + succesfullySignedIn);
            if (OnAuthChangedEvent != null)
            {    
                 OnAuthChangedEvent(succesfullySignedIn);
            }
        });
    }

    public static bool IsAuthenticated()
    {
        return Social.localUser.authenticated;
    }

    /// <summary>
    /// Progress 100.0 reports the achievement as fully unlocked; a value with no mapped id is
    /// skipped without logging or reporting.
    /// </summary>
    public static void UnlockAchievement(NoodleAchievementIds.Achievement achievementEnum)
    {
        string achievementId;
        if (NoodleAchievementIds.GetAchievementId(achievementEnum, out achievementId))
        {
            Debug.Log("[NoodleSocial] reporting achievement: '" + achievementId + "'");
            Social.ReportProgress(achievementId, 100.0, (bool successfullyReported) =>
            {
                Debug.Log("[NoodleSocial] reported achievement successful: " + successfullyReported);
            });
        }
    }
             
    public static void ShowAchievements()
    {
        Debug.Log("[NoodleSocial] ShowAchievements");
        // When not signed in, a sign-in prompt comes first and the achievements UI opens in its
        // callback whether or not sign-in succeeded.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool succesfullySignedIn) =>
            {
                Social.ShowAchievementsUI();
            });
        }
        else
        {
            Social.ShowAchievementsUI();
        }
    }

    public static void ShowLeaderboards()
    {
        Social.ShowLeaderboardUI();
    }

    public static void DontAutoSignIn()
    {
        PlayerPrefs.SetInt("AUTOSIGNIN", 0);
    }

    public static void DoAutoSignIn()
    {
        PlayerPrefs.SetInt("AUTOSIGNIN", 1);
    }

    public static bool ShouldAutoSignIn()
    {
        // An unset key returns the default 1, so a first launch signs in automatically until
        // DontAutoSignIn stores 0.
        return PlayerPrefs.GetInt("AUTOSIGNIN", 1) == 1;
    }

}
