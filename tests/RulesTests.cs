// The scripts' rules that need no scene.
using System;
using System.Globalization;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public void FormatTimeShowsSecondsUnderAMinuteAndMinutesOver()
    {
        Assert.Equal("07.08", Lev5UtilityScript.FormatTime(new TimeSpan(0, 0, 0, 7, 89)));
        Assert.Equal("1:05.43", Lev5UtilityScript.FormatTime(new TimeSpan(0, 0, 1, 5, 430)));
    }

    [Fact]
    public void LanguageFollowsTheSystemThenTheSavedOneAndFallsBackToEnglish()
    {
        // A saved Language overrides the system culture, and any language other than it falls back
        // to en. The culture is restored in finally, so the next test starts with the culture it
        // had.
        Play.Fresh();
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("it-IT");
            Assert.Equal("it", Lev5UtilityScript.Get_Current_Language());
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
            Assert.Equal("en", Lev5UtilityScript.Get_Current_Language());
            PlayerPrefs.SetString("Language", "it");
            Assert.Equal("it", Lev5UtilityScript.Get_Current_Language());
            PlayerPrefs.SetString("Language", "de");
            Assert.Equal("en", Lev5UtilityScript.Get_Current_Language());
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void TranslationFollowsTheLanguageAndPinsIt()
    {
        Play.Fresh();
        PlayerPrefs.SetString("Language", "it");
        // Keys are looked up in the saved language, and the en value of Achievements is Power Ups.
        Assert.Equal("Gioca", Lev5UtilityScript.Get_Translation_Value("play"));
        PlayerPrefs.SetString("Language", "en");
        Assert.Equal("Power Ups", Lev5UtilityScript.Get_Translation_Value("Achievements"));
        // With no saved language, a lookup saves one.
        PlayerPrefs.DeleteAll();
        Lev5UtilityScript.Get_Translation_Value("Play");
        Assert.NotEqual("NULL", PlayerPrefs.GetString("Language", "NULL"));
    }

    [Fact]
    public void GameAndPointCountersAddUp()
    {
        Play.Fresh();
        // Games without a suffix count under Stat_NumGames, and each suffix gets its own counter.
        // Points add up: 12 + 30 = 42.
        Lev5UtilityScript.SaveNewGame();
        Lev5UtilityScript.SaveNewGame();
        Lev5UtilityScript.SaveNewGame("_TimeAttack");
        Lev5UtilityScript.SavePoints(12);
        Lev5UtilityScript.SavePoints(30);
        Assert.Equal(2, PlayerPrefs.GetInt("Stat_NumGames"));
        Assert.Equal(1, PlayerPrefs.GetInt("Stat_NumGames_TimeAttack"));
        Assert.Equal(42, PlayerPrefs.GetInt("Stat_TotPoints"));
    }

    [Fact]
    public void MatchDataSurvivesBytes()
    {
        // Both fields come back from the bytes unchanged, and a null buffer gives a seed of 0.
        byte[] bytes = new Lev5GooglePlayTurnbasedMatch { RandomSeed = 900260065, TimeRecord = 83500 }.ToBytes();
        Lev5GooglePlayTurnbasedMatch back = new Lev5GooglePlayTurnbasedMatch(bytes);
        Assert.Equal(900260065, back.RandomSeed);
        Assert.Equal(83500, back.TimeRecord);
        Assert.Equal(0, new Lev5GooglePlayTurnbasedMatch(null).RandomSeed);
    }

    [Fact]
    public void SignInSavesItAndASecondCallIsIgnoredThenSignOutSavesIt()
    {
        Play.Fresh();
        // A second Authenticate while the first is running is ignored with a warning. One engine
        // step ends the sign-in, which saves GooglePlayAuth as Y, and SignOut saves N.
        Lev5GPlayManager.Instance.Authenticate();
        Assert.True(Lev5GPlayManager.Instance.Authenticating);
        Lev5GPlayManager.Instance.Authenticate();
        Assert.Contains("Warning: Ignoring repeated call to Authenticate().", Play.Printed);
        Engine.Step();
        Assert.True(Lev5GPlayManager.Instance.Authenticated);
        Assert.False(Lev5GPlayManager.Instance.Authenticating);
        Assert.Equal("Y", PlayerPrefs.GetString("GooglePlayAuth"));
        Lev5GPlayManager.Instance.SignOut();
        Assert.False(Lev5GPlayManager.Instance.Authenticated);
        Assert.Equal("N", PlayerPrefs.GetString("GooglePlayAuth"));
    }

    [Fact]
    public void ScoresAndAchievementsGoOutOnlyWhenSignedIn()
    {
        Play.Fresh();
        PlayGamesPlatform.Activate();
        // Before sign-in, the score post only warns and neither call reaches Google Play. After
        // sign-in, both do, with a score of 0.
        Lev5GPlayManager.Instance.PostToLeaderboard();
        Lev5GPlayManager.Instance.ShowAchievementsUI();
        Assert.Contains("Warning: Not reporting score", Play.Printed);
        Assert.DoesNotContain(Play.Printed, l => l.StartsWith("Google Play: ReportScore") || l.StartsWith("Google Play: ShowAchievementsUI"));
        Lev5GPlayManager.Instance.Authenticate();
        Engine.Step();
        Lev5GPlayManager.Instance.PostToLeaderboard();
        Lev5GPlayManager.Instance.ShowAchievementsUI();
        Assert.Contains("Google Play: ReportScore 0 to ", Play.Printed);
        Assert.Contains("Google Play: ShowAchievementsUI", Play.Printed);
    }
}
