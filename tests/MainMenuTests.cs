// MainMenu and GPService, played through the host.
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// Engine.Objects includes inactive objects, unlike Program.Find. The language versions of an
    /// item are told apart by their renderer being enabled. First throws if no object has that
    /// name.
    /// </summary>
    private static bool Shown(string name)
    {
        return Engine.Objects.First(g => g.name == name).GetComponent<SpriteRenderer>().enabled;
    }

    [Fact]
    public void MenuComesInInTheGameLanguageOnTwoColours()
    {
        // Play.Start loads with no saved values. The language is set and the menu loaded again,
        // then 3 s let the items come in.
        Play.Start("MainMenu");
        PlayerPrefs.SetString("Language", "en");
        Engine.Load("MainMenu");
        Play.Run("wait 3");
        // The first four items sit 1.5 apart, from 2.5 down to -2.0, and Quit sits 2.0 lower at
        // -4.0.
        Assert.Equal(new[] { 2.5f, 1.0f, -0.5f, -2.0f, -4.0f }, new[] { "MenuStart", "MenuPowerUps", "MenuLeaderboard", "MenuOption", "MenuQuit" }.Select(Play.Y));
        Assert.True(Program.Find("Camera").GetComponent<Lev5MainSceneScript>().bEndStart);
        Assert.True(Shown("MenuStart_EN"));
        Assert.False(Shown("MenuStart_IT"));
        Assert.NotEqual(Play.Get<SpriteRenderer>("BackgroundLeft").color, Play.Get<SpriteRenderer>("BackgroundRight").color);
        Assert.Equal("ver. 1.7", Play.Text("VersionText"));

        PlayerPrefs.SetString("Language", "it");
        // The Italian art is checked straight after the load, so the language is applied when the
        // menu starts, not when the items come in.
        Engine.Load("MainMenu");
        Assert.True(Shown("MenuArcade_IT"));
        Assert.False(Shown("MenuArcade_EN"));
    }

    [Fact]
    public void StartThenArcadeSavesTheModeAndLoadsPlayerSelection()
    {
        Play.Start("MainMenu");
        // The seed is set to 77 before tapping. GetInt returns the default 77 only if the key is
        // missing, so reading 0 shows Arcade wrote 0.
        PlayerPrefs.SetInt("RadomSeed", 77);
        Play.Run("wait 3", "tap MenuStart", "wait 4");
        // Once Start is tapped, the first menu leaves downward to -8, and the mode menu comes in
        // with Arcade on top and Back at the bottom.
        Assert.Equal(-8f, Play.Y("MenuStart"));
        Assert.Equal(2.5f, Play.Y("MenuArcade"));
        Assert.Equal(-4f, Play.Y("MenuBack"));
        Play.Run("tap MenuArcade");
        // Steps at most 120 frames. The negation uses Unity's object-to-bool conversion, so a
        // missing panel counts as false.
        for (int i = 0; i < 120 && !Program.Find("LoadingPanel"); i++)
        {
            Engine.Step();
        }
        Assert.EndsWith("%", Play.Text("LoadingProgress"));
        Assert.Equal("Arcade", PlayerPrefs.GetString("GameType"));
        Assert.Equal(0, PlayerPrefs.GetInt("RadomSeed", 77));
        Play.Run("wait 0.1");
        Assert.Equal("PlayerSelection", Play.Scene);
    }

    [Fact]
    public void TimeAttackSavesItsModeAndBackBringsTheFirstMenu()
    {
        Play.Start("MainMenu");
        // Escape in the mode menu does not ask to quit, unlike Escape on the first menu.
        Play.Run("wait 3", "tap MenuStart", "wait 3", "key Escape", "wait 0.1");
        Assert.False(Engine.QuitAsked);
        // Back brings the first menu back to its places.
        Play.Run("tap MenuBack", "wait 4");
        Assert.Equal(2.5f, Play.Y("MenuStart"));
        Assert.Equal(-4f, Play.Y("MenuQuit"));
        Play.Run("tap MenuStart", "wait 3", "tap MenuTimeAttack", "wait 2");
        Assert.Equal("TimeAttack", PlayerPrefs.GetString("GameType"));
        Assert.Equal("PlayerSelection", Play.Scene);
    }

    [Theory]
    [InlineData("MenuPowerUps", "Achievements")]
    [InlineData("MenuCredits", "Credits")]
    [InlineData("MenuOption", "Options")]
    public void ItemsLoadTheirScenesAfterTheMenuLeaves(string item, string scene)
    {
        Play.Start("MainMenu");
        // Each item first lets the menu leave, so its scene is loaded within 2 s of the tap.
        Play.Run("wait 3", "tap " + item, "wait 2");
        Assert.Equal(scene, Play.Scene);
    }

    [Fact]
    public void QuitAndEscapeEndTheProgramAndAnEmptyTapDoesNothing()
    {
        Play.Start("MainMenu");
        // Tapping the version label, which is no menu item, leaves the menu in place and asks
        // nothing of the engine.
        Play.Run("wait 3", "tap VersionText", "wait 2");
        Assert.Equal(2.5f, Play.Y("MenuStart"));
        Assert.False(Engine.QuitAsked);
        Play.Run("tap MenuQuit", "wait 2");
        Assert.True(Engine.QuitAsked);
        // A fresh start with no wait shows that Escape quits even before the items have come in.
        Play.Start("MainMenu");
        Play.Run("key Escape", "wait 0.1");
        Assert.True(Engine.QuitAsked);
    }

    [Fact]
    public void SignedOutBoardsAskForSignInAndThenWork()
    {
        Play.Start("MainMenu");
        // While signed out, the leaderboard item opens the sign-in panel and its message.
        Play.Run("wait 3", "tap MenuLeaderboard", "wait 0.1");
        Assert.NotNull(Program.Find("GooglePlayPanel"));
        Assert.StartsWith("Sign in to post scores", Play.Text("SignInMessage"));
        // With the panel open, tapping Start does nothing, so after 2 s the menu is still in
        // place.
        Play.Run("tap MenuStart", "wait 2");
        Assert.Equal(2.5f, Play.Y("MenuStart"));
        Play.Run("send Camera ClosePopupGooglePlay", "tap MenuChallenges", "wait 0.1");
        Assert.NotNull(Program.Find("GooglePlayPanel"));

        // After signing in, the leaderboard item shows a waiting panel instead of the board.
        // Closing it leaves the sign-in saved as Y and the status showing authenticated.
        Play.Run("send Camera SignInGooglePlay", "tap MenuLeaderboard", "wait 0.1");
        Assert.Null(Program.Find("GooglePlayPanel"));
        Assert.NotNull(Program.Find("GooglePlayStillLoading"));
        Play.Run("send Camera CloseWaitingForGooglePlay", "wait 0.1");
        Assert.Null(Program.Find("GooglePlayStillLoading"));
        Assert.True(Lev5GPlayManager.Instance.Authenticated);
        Assert.Equal("Y", PlayerPrefs.GetString("GooglePlayAuth"));
        Assert.Equal("Auth=True Ing=False", Play.Text("GooglePlayStatus"));

        // Now signed in, both items go through to the board and to a match.
        Play.Run("tap MenuLeaderboard", "wait 0.1", "tap MenuChallenges", "wait 0.1");
        Assert.Contains("Google Play: ShowLeaderboardUI", Play.Printed);
        Assert.Contains("menu: menuchallenges", Play.Printed);
        Assert.Contains(Play.Printed, l => l.StartsWith("OnMatchStarted"));
    }

    [Fact]
    public void BadgeShowsThePendingChallengesOnceSignedIn()
    {
        Play.Start("MainMenu");
        Play.Run("wait 0.1");
        Assert.Null(Program.Find("GooglePlayBadge"));
        // A challenge sent from the level leaves one pending, so the menu shows the badge with the
        // number-one sprite.
        Play.Run("load EndlessLevel", "wait 0.05", "send Canvas SignInGooglePlay", "wait 0.1", "send Canvas ChallengeFriend");
        Play.Run("send Canvas BackToHome", "wait 0.5");
        Assert.Equal("MainMenu", Play.Scene);
        Assert.NotNull(Program.Find("GooglePlayBadge"));
        Assert.Equal("text_1", Play.Get<SpriteRenderer>("GooglePlayBadgeNumber").sprite.name);

        // Opening the challenges clears the pending count, and the next load shows no badge.
        Play.Run("wait 3", "tap MenuChallenges", "wait 0.1", "load MainMenu", "wait 0.1");
        Assert.Null(Program.Find("GooglePlayBadge"));
    }

    [Fact]
    public void ServiceSceneSignsInAndGetsAToken()
    {
        Play.Start("GPService");
        Play.Run("wait 0.02");
        // At 0.02 s sign-in is still running. By 0.12 s it has succeeded and a token was received.
        Assert.Equal("Authenticating...", Play.Text("StatusText"));
        Play.Run("wait 0.1");
        Assert.Equal("Welcome " + System.Environment.UserName, Play.Text("StatusText"));
        Assert.Contains("Token received: True", Play.Printed);

        // On a device where the sign-in fails, the page says so and does not try again by itself.
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
        // Switching to the local social platform makes the next authentication fail.
        Social.Active = new UnityEngine.SocialPlatforms.Local();
        Play.Run("wait 0.1");
        Assert.Equal("Authentication failed.", Play.Text("StatusText"));
        GooglePlayGames.PlayGamesPlatform.Activate();
        Play.Run("wait 0.1");
        Assert.Equal("Authentication failed.", Play.Text("StatusText"));
    }
}
