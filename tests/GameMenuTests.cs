// EndlessLevel's pause, buttons, challenges and store, played through the host.
using System;
using System.Linq;
using System.Net;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class GameMenuTests
{
    /// <summary>
    /// Play.Start loads the scene with no saved values. The mode and language are set afterwards,
    /// and the scene is loaded again so its startup reads them. The 0.05 s wait lets that startup
    /// run.
    /// </summary>
    private static void Start(string gameType = "Arcade")
    {
        Play.Start("EndlessLevel");
        PlayerPrefs.SetString("Language", "en");
        PlayerPrefs.SetString("GameType", gameType);
        Play.Run("load EndlessLevel", "wait 0.05");
    }

    [Fact]
    public void PauseStopsEverythingAndTheCountdownResumesTheEffectsWithTheirLeftoverTime()
    {
        Start();
        // Take dodges until a power-up heads for the left runner, turns it into the clock, and
        // lets it reach the runner. The speed read next is therefore the slowed one.
        Endless.Take("clock", true);
        float slowed = Endless.Obstacles(true).Last().ScrollingSpeed;
        // Paced runs frames at 60 a second, so the countdown and effect timers read the wall clock
        // and advance with the waits.
        Play.Paced(() =>
        {
            Endless.Dodge(2f);
            Play.Run("key Escape", "wait 0.1");
            Assert.NotNull(Program.Find("PausePanel"));
            Assert.Equal("ico_play", Play.Get<Image>("PauseButton").sprite.name);
            Assert.False(Play.Get<AudioSource>("Music").isPlaying);
            Assert.True(Play.Get<ParticleSystem>("PlayerLeftParticles").paused);
            Transform obstacle = Endless.Obstacles(true).Last().transform;
            float y = obstacle.position.y;
            // Four seconds while paused must not move the obstacle at all.
            Play.Run("wait 4");
            Assert.Equal(y, obstacle.position.y);

            // The same PauseGame message resumes play. It hides the panel, restores the pause
            // icon, and starts a countdown from 3.
            Play.Run("send Canvas PauseGame", "wait 0.1");
            Assert.Null(Program.Find("PausePanel"));
            Assert.Equal("ico_pause", Play.Get<Image>("PauseButton").sprite.name);
            Assert.Equal("3", Play.Text("CountDown"));
            // At 2.9 + 0.2 = 3.1 s the countdown is gone, the music plays, and obstacles move
            // again.
            Play.Run("wait 2.9");
            Endless.Dodge(0.2f);
            Assert.Null(Program.Find("CountDown"));
            Assert.True(Play.Get<AudioSource>("Music").isPlaying);
            Assert.True(obstacle.position.y > y);
            // Counting only the Dodge calls, 2 + 0.2 + 2.3 = 4.5 s of play have passed with the
            // effect still holding the slowed speed.
            Endless.Dodge(2.3f);
            Assert.Equal(slowed, Endless.Obstacles(true).Last().ScrollingSpeed);
            Endless.Dodge(1f);
            Assert.False(Endless.Over);
            // One more second ends the effect. The obstacle's speed returns to 0.5 above the
            // slowed speed, compared to three decimals.
            Assert.Equal(slowed + 0.5f, Endless.Obstacles(true).Last().ScrollingSpeed, 3);
        });
    }

    [Fact]
    public void TimeAttackClockStopsWhilePaused()
    {
        Start("TimeAttack");
        Play.Paced(() =>
        {
            // In this mode the score label shows the clock. It is read 0.1 s after pausing at
            // about 0.5 s in.
            Play.Run("wait 0.5", "send Canvas PauseGame", "wait 0.1");
            string time = Play.Text("CurrentScore");
            // After a second paused and 0.05 s into the resume countdown, the clock must still
            // show the paused reading.
            Play.Run("wait 1", "send Canvas PauseGame", "wait 0.05");
            Assert.Equal(time, Play.Text("CurrentScore"));
            // After 3.1 s more the countdown is over and the clock runs again.
            Play.Run("wait 3.1");
            Assert.NotEqual(time, Play.Text("CurrentScore"));
        });
    }

    [Fact]
    public void PausePanelTogglesAudioAndMusicForTheNextGame()
    {
        Start();
        Assert.Equal("Disable Audio Effects", Play.Text("PauseAudioText"));
        // DisableAudio and DisableMusic each toggle their setting. Both are saved as 0, and the
        // pause labels switch to offer enabling.
        Play.Run("send Canvas PauseGame", "send Canvas DisableAudio", "send Canvas DisableMusic");
        Assert.Equal("Enable Audio Effects", Play.Text("PauseAudioText"));
        Assert.Equal("Enable Music", Play.Text("PauseMusicText"));
        Assert.Equal(0, PlayerPrefs.GetInt("Audio"));
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        // The next load reads the saved 0s and disables the camera's effects source and the music
        // source. The music label already offers enabling.
        Play.Run("load EndlessLevel", "wait 0.1");
        Assert.False(Play.Get<AudioSource>("Camera").enabled);
        Assert.False(Play.Get<AudioSource>("Music").enabled);
        Assert.Equal("Enable Music", Play.Text("PauseMusicText"));
        // Sending DisableAudio again toggles back to 1 and re-enables the camera source at once,
        // without a reload.
        Play.Run("send Canvas DisableAudio");
        Assert.Equal(1, PlayerPrefs.GetInt("Audio"));
        Assert.True(Play.Get<AudioSource>("Camera").enabled);
    }

    [Fact]
    public void ButtonsReplayGoHomeShareAndReset()
    {
        Start("TimeAttack");
        PlayerPrefs.SetInt("RecordScore", 1234);
        // PlayAgain reloads the level. Of the seed and game-type lines printed last, the final one
        // must be the seed line.
        Play.Run("send Canvas PlayAgain_Click", "wait 0.5");
        Assert.Equal("EndlessLevel", Play.Scene);
        Assert.Contains("RND SEED: ", Play.Printed.Last(l => l.StartsWith("RND SEED: ") || l.StartsWith("gametype")));
        // The share link carries the record, read from the saved value at click time. It is
        // formatted as 1,234 and URL-encoded into the description.
        Play.Run("send Canvas ShareOn_FaceBook_Click");
        string url = Play.Printed.Last(l => l.StartsWith("OpenURL: "));
        Assert.StartsWith("OpenURL: http://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=", url);
        Assert.Contains("&description=" + WebUtility.UrlEncode("Hey! Check out my new Record of 1,234 points! Can you beat it?"), url);
        // ResetStats deletes the record and the saved mode. GetString returns the given default
        // only when the key is gone.
        Play.Run("send Canvas ResetStats");
        Assert.Equal(0, PlayerPrefs.GetInt("RecordScore"));
        Assert.Equal("NULL", PlayerPrefs.GetString("GameType", "NULL"));
        Play.Run("send Canvas BackToHome", "wait 0.5");
        Assert.Equal("MainMenu", Play.Scene);
    }

    [Fact]
    public void LeaderboardAsksForSignInThenShowsTheBoardOfTheMode()
    {
        Start("TimeAttack");
        // While signed out, the leaderboard button only opens the sign-in panel. After signing in,
        // the panel closes.
        Play.Run("send Canvas ShowLeaderboard");
        Assert.NotNull(Program.Find("GooglePlayPanel"));
        Play.Run("send Canvas SignInGooglePlay", "wait 0.1");
        Assert.Null(Program.Find("GooglePlayPanel"));
        Assert.True(Lev5GPlayManager.Instance.Authenticated);
        Play.Run("send Canvas ShowLeaderboard");
        Assert.Contains("Google Play: ShowLeaderboardUI YOUR_TIMEATTACK_LEADERBOARD_ID", Play.Printed);
        // Changing the saved mode without a reload switches the board, so the mode is read at each
        // request.
        PlayerPrefs.SetString("GameType", "Arcade");
        Play.Run("send Canvas ShowLeaderboard");
        Assert.Contains("Google Play: ShowLeaderboardUI YOUR_ARCADE_LEADERBOARD_ID", Play.Printed);
    }

    [Fact]
    public void AChallengeCarriesTheTimeRecordAndSeedIntoTheFriendsGame()
    {
        Start("TimeAttack");
        // The time record is saved before the challenge is sent. The sent match must carry it with
        // the seed.
        PlayerPrefs.SetInt("RecordScore_TimeAttack", 83500);
        // Signed out, the first ChallengeFriend only opens the sign-in panel. It is sent again
        // after signing in.
        Play.Run("send Canvas ChallengeFriend");
        Assert.NotNull(Program.Find("GooglePlayPanel"));
        Play.Run("send Canvas SignInGooglePlay", "wait 0.1", "send Canvas ChallengeFriend");
        Assert.Contains("OnGotInvitation", Play.Printed);
        Assert.Contains("TakeTurn: True", Play.Printed);
        Assert.Contains("match TimeRecord=83500", Play.Printed);
        Assert.Contains("match RandomSeed=900260065", Play.Printed);

        // Setting Arcade before accepting shows that the accepted match sets the mode. The seed is
        // stored under the RadomSeed key, and the level prints it.
        PlayerPrefs.SetString("GameType", "Arcade");
        Play.Run("send Canvas AcceptFromInbox_GooglePlay", "wait 0.1");
        Assert.Equal("EndlessLevel", Play.Scene);
        Assert.Equal("TimeAttack", PlayerPrefs.GetString("GameType"));
        Assert.Equal(900260065, PlayerPrefs.GetInt("RadomSeed"));
        Assert.Contains("RND SEED: 900260065", Play.Printed);
    }

    [Fact]
    public void TheStoreDeclinesAndOnlyADeliveredPurchaseRemovesTheAds()
    {
        Start();
        Lev5IAPManager store = Play.Get<Lev5IAPManager>("Store");
        // The purchase is declined and printed as a failure, so NOADS keeps its default. Restoring
        // is refused on this platform.
        Play.Run("send Store BuyNOADS");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'removeads', PurchaseFailureReason: PaymentDeclined", Play.Printed);
        Assert.Equal("false", PlayerPrefs.GetString("NOADS", "false"));
        Play.Run("send Store RestorePurchases");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", Play.Printed);

        // A delivered product with any other id leaves the ads on and the button shown. Only
        // removeads saves NOADS as true and hides the button.
        store.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("coins", ProductType.NonConsumable))));
        Assert.Equal("false", PlayerPrefs.GetString("NOADS", "false"));
        Assert.True(Engine.Objects.First(g => g.name == "NoAdsButton").activeSelf);
        store.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("removeads", ProductType.NonConsumable))));
        Assert.Equal("true", PlayerPrefs.GetString("NOADS"));
        Assert.False(Engine.Objects.First(g => g.name == "NoAdsButton").activeSelf);

        // Clearing the printed lines means only the ad lines of the next game count.
        Play.Printed.Clear();
        Play.Run("load EndlessLevel", "wait 0.1");
        // After a reload and a lost game, no ad line is printed and the button stays hidden,
        // because the saved NOADS is read again.
        Endless.Lose();
        Assert.False(Engine.Objects.First(g => g.name == "NoAdsButton").activeSelf);
        Assert.DoesNotContain(Play.Printed, l => l.StartsWith("Ads: "));
    }

    [Fact]
    public void CountDownLabelCountsDownAndHides()
    {
        Start();
        // Counting from three, the label reads 3 at 0.1 s and 1 at 1.6 s while still shown. By 3.1
        // s it is hidden.
        Play.Run("send CountDownTimer StartCountDown 3", "wait 0.1");
        Assert.Equal("3", Play.Text("CountDownTimerText"));
        Play.Run("wait 1.5");
        Assert.Equal("1", Play.Text("CountDownTimerText"));
        Assert.True(Play.Get<Text>("CountDownTimerText").enabled);
        Play.Run("wait 1.5");
        Assert.False(Play.Get<Text>("CountDownTimerText").enabled);
    }
}
