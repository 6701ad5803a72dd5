/*
 * Checks the wrappers around the social, analytics and news services. The asserts look at the
 * service classes' static state, the auth-change event, console output and Time.timeScale.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class ServiceJobsTests : EngineTest
{
    [Fact]
    public void NoodleSocialSignsInReportsAndShows()
    {
        // auth holds the last value raised by OnAuthChangedEvent, and null means no event was
        // raised.
        bool? auth = null;
        System.Action<bool> seen = b => auth = b;
        NoodleSocial.OnAuthChangedEvent += seen;
        // Console output is captured so the show calls can be checked. The static handler and the
        // console are restored in finally because they outlive the test.
        var log = new System.IO.StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(log);
        try
        {
            Add<NoodleSocial>("social");
            Engine.Frame();
            Assert.True(auth);
            NoodleSocial.UnlockAchievement(NoodleAchievementIds.Achievement.COMPLETE_GAME);
            Assert.Equal(100.0, PlayGamesPlatform.Instance.progress["ACHIEVEMENT_ID_03"]);
            // Each SignInSignOut call toggles sign-in and raises the event.
            NoodleSocial.SignInSignOut();
            Assert.False(auth);
            Assert.False(Social.localUser.authenticated);
            NoodleSocial.SignInSignOut();
            Assert.True(auth);
            NoodleSocial.SignInSignOut();
            // Showing achievements while signed out signs the user back in.
            NoodleSocial.ShowAchievements();
            Assert.True(Social.localUser.authenticated);
            NoodleSocial.ShowLeaderboards();
            Assert.Contains("showing the achievements", log.ToString());
            Assert.Contains("showing the leaderboards", log.ToString());
            auth = null;
            // After DontAutoSignIn, a new instance neither signs in nor raises the event.
            NoodleSocial.DontAutoSignIn();
            Add<NoodleSocial>("again");
            Engine.Frame();
            Assert.Null(auth);
            Assert.False(Social.localUser.authenticated);
        }
        finally
        {
            NoodleSocial.OnAuthChangedEvent -= seen;
            System.Console.SetOut(console);
        }
    }

    [Fact]
    public void NoodleFlurryStartsSessionWithKey()
    {
        Add<NoodleFlurry>("flurry");
        Engine.Frame();
        Assert.Equal("YOUR_FLURRY_API_KEY", Prime31.FlurryAnalytics.sessionKey);
    }

    [Fact]
    public void NoodleNewsPausesWhilePopUpShows()
    {
        var news = Add<NoodleNewsIntegration>("news");
        Engine.Frame();
        NoodleNewsClient.ShowCreative();
        Assert.Equal(0f, Time.timeScale);
        NoodleNewsClient.DismissCreative(false);
        Assert.Equal(1f, Time.timeScale);
        // Pausing while no pop-up is showing leaves time running. Resuming sets the time scale
        // back to 0 until the pop-up is dismissed.
        news.gameObject.SendMessage("OnApplicationPause", true);
        Assert.Equal(1f, Time.timeScale);
        news.gameObject.SendMessage("OnApplicationPause", false);
        Assert.Equal(0f, Time.timeScale);
        NoodleNewsClient.DismissCreative(true);
        Assert.Equal(1f, Time.timeScale);
    }
}
