// Options, Achievements and Credits, played through the host.
using System.Net;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionsTests
{
    [Fact]
    public void OptionsShowTheStatsAndToggleAudioMusicAndLanguage()
    {
        Play.Start("Options");
        PlayerPrefs.SetString("Language", "en");
        PlayerPrefs.SetInt("TotalGames", 1234);
        PlayerPrefs.SetInt("RecordScore", 56);
        PlayerPrefs.SetInt("TotalGames_TimeAttack", 7);
        PlayerPrefs.SetInt("RecordScore_TimeAttack", 83500);
        // Play.Start loads with no saved values, so the stats are set first and the scene loaded
        // again to read them.
        Play.Run("load Options", "wait 0.1");
        Assert.Equal("Language: English", Play.Text("LanguageText"));
        Assert.Equal("Options", Play.Text("SceneName"));
        // The games count of 1234 gets a thousands separator.
        Assert.Equal("1,234", Play.Text("TotalGamesValue"));
        Assert.Equal("56", Play.Text("RecordValue"));
        Assert.Equal("7", Play.Text("TotalGamesValueTA"));
        // The time record 83500 shows as 1:23.50, that is 83.5 seconds, read as milliseconds.
        Assert.Equal("1:23.50", Play.Text("RecordValueTA"));
        Assert.Equal("Disable Audio Effects", Play.Text("AudioText"));

        // Each message toggles its setting and label. GetInt's default is the opposite of the
        // expected value, so the key must have been written.
        Play.Run("send Options EnableDisable_Audio", "send Options EnableDisable_Music");
        Assert.Equal("Enable Audio Effects", Play.Text("AudioText"));
        Assert.Equal("Enable Music", Play.Text("MusicText"));
        Assert.Equal(0, PlayerPrefs.GetInt("Audio", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
        // A second Music toggle brings the setting back to 1.
        Play.Run("send Options EnableDisable_Music");
        Assert.Equal(1, PlayerPrefs.GetInt("Music", 0));

        // Change_Language switches en to it and relabels every text at once, without a reload. A
        // second call switches back.
        Play.Run("send Options Change_Language");
        Assert.Equal("it", PlayerPrefs.GetString("Language"));
        Assert.Equal("Lingua: Italiano", Play.Text("LanguageText"));
        Assert.Equal("Opzioni", Play.Text("SceneName"));
        Assert.Equal("Attiva Suoni", Play.Text("AudioText"));
        Play.Run("send Options Change_Language");
        Assert.Equal("Language: English", Play.Text("LanguageText"));
    }

    [Fact]
    public void OptionsOpenTheTutorialCreditsAndStorePage()
    {
        Play.Start("Options");
        // RateUs prints the store page link. Start_Tutorial saves Options as the place to return
        // to before loading the tutorial.
        Play.Run("send Options RateUs", "send Options Start_Tutorial", "wait 0.1");
        Assert.Contains("OpenURL: market://details?id=com.example.game", Play.Printed);
        Assert.Equal("Tutorial", Play.Scene);
        Assert.Equal("Options", PlayerPrefs.GetString("ComeFrom"));
        // The Options scene is loaded again because the tutorial replaced it.
        Play.Run("load Options", "send Options Start_Credits", "wait 0.5");
        Assert.Equal("Credits", Play.Scene);
    }

    [Fact]
    public void OptionsShareTheSavedRecord()
    {
        // The record is set after the scene starts, so the share reads it at click time. The click
        // also logs an analytics event.
        Play.Start("Options");
        PlayerPrefs.SetString("Language", "en");
        PlayerPrefs.SetInt("RecordScore", 1234);
        Play.Run("send Canvas ShareOn_FaceBook_Click");
        Assert.Contains("Analytics: event Sharing/FaceBook/0", Play.Printed);
        Assert.Contains(Play.Printed, l => l.StartsWith("OpenURL: http://www.facebook.com/dialog/feed?") && l.Contains("&description=" + WebUtility.UrlEncode("Hey! Check out my new Record of 1,234 points! Can you beat it?")));
    }

    [Fact]
    public void AchievementsShowUnlockedInColourAndLockedGrey()
    {
        Play.Start("Achievements");
        // Only the signs power-up is marked unlocked. Shield, shuttle, nopoints and clock appear
        // unlocked without any saved mark.
        PlayerPrefs.SetString("PowerUp_lev5icons_signs", "Y");
        Play.Run("load Achievements", "wait 0.1");
        Color locked = Lev5UtilityScript.ConvertColor(148, 148, 148, 255);
        Assert.Equal(Lev5UtilityScript.ConvertColor(124, 201, 124, 255), Play.Get<Image>("Achievement_shield").color);
        Assert.Equal(Lev5UtilityScript.ConvertColor(253, 191, 128, 255), Play.Get<Image>("Achievement_shuttle").color);
        Assert.Equal(Lev5UtilityScript.ConvertColor(238, 68, 68, 255), Play.Get<Image>("Achievement_nopoints").color);
        Assert.Null(Program.Find("Lock_clock"));
        Assert.Equal(Lev5UtilityScript.ConvertColor(238, 68, 68, 255), Play.Get<Image>("Achievement_signs").color);
        Assert.Null(Program.Find("Lock_signs"));
        // A locked achievement greys both its image and its icon, and keeps its lock.
        Assert.Equal(locked, Play.Get<Image>("Achievement_bolt").color);
        Assert.Equal(locked, Play.Get<Image>("Icon_bolt").color);
        Assert.NotNull(Program.Find("Lock_bolt"));
    }

    [Fact]
    public void CreditsShowTheirTextAndAreLogged()
    {
        Play.Start("Credits");
        // The Credits scene is loaded again after the Italian language is set, so it shows the
        // Italian text. Opening it also logs an analytics screen.
        PlayerPrefs.SetString("Language", "it");
        Play.Run("load Credits", "wait 0.1");
        Assert.Contains("==== RINGRAZIAMENTI ====", Play.Text("CreditsText"));
        Assert.Contains("Analytics: screen Credits", Play.Printed);
    }

    [Theory]
    [InlineData("BackToHome", "", "MainMenu")]
    [InlineData("BackToOptions", "Options", "Options")]
    [InlineData("BackToOptions", "Game", "MainMenu")]
    [InlineData("BackToOptions_Forced", "", "Options")]
    [InlineData("Play", "", "PlayerSelection")]
    [InlineData("Credits", "", "Credits")]
    [InlineData("Achievements", "", "Achievements")]
    public void MenuButtonsReachTheirScenes(string method, string comeFrom, string scene)
    {
        Play.Start("Credits");
        // The saved return place decides BackToOptions: Options returns there, and Game goes to
        // the main menu. The forced variant goes to Options whatever is saved.
        PlayerPrefs.SetString("ComeFrom", comeFrom);
        Play.Run("send Canvas " + method, "wait 0.5");
        Assert.Equal(scene, Play.Scene);
    }

    [Fact]
    public void EscapeAndQuitLeaveTheScreen()
    {
        Play.Start("Achievements");
        // Escape from Achievements goes back to the main menu. Quit in Credits asks the engine to
        // quit at once, without a wait.
        Play.Run("key Escape", "wait 0.1");
        Assert.Equal("MainMenu", Play.Scene);
        Play.Start("Credits");
        Play.Run("send Canvas Quit");
        Assert.True(Engine.QuitAsked);
    }
}
