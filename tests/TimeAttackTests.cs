// EndlessLevel in time-attack mode, played through the host; its clock is the wall clock.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TimeAttackTests
{
    /// <summary>
    /// Sets the mode, seed and saved record, then reloads so that the level starts with them. A
    /// record of 0 and a seed of 0 are the defaults.
    /// </summary>
    private static void Start(int seed = 0, int record = 0)
    {
        Play.Start("EndlessLevel");
        PlayerPrefs.SetString("Language", "en");
        PlayerPrefs.SetString("GameType", "TimeAttack");
        PlayerPrefs.SetInt("RadomSeed", seed);
        PlayerPrefs.SetInt("RecordScore_TimeAttack", record);
        Play.Run("load EndlessLevel", "wait 0.05");
    }

    private static string Snapshot()
    {
        // Plays 5 s, then joins the name and position of every obstacle in both halves, so that
        // two runs can be compared as strings.
        Play.Run("wait 5");
        return string.Join(";", Endless.Obstacles(true).Concat(Endless.Obstacles(false)).Select(b => b.name + b.transform.position));
    }

    [Fact]
    public void TimeAttackRunsAtSpeed3WithoutPowerUpsAndShowsTheTime()
    {
        // 65430 ms shows as Best: 1:05.43, and after 1.5 s the clock reads between 01.20 and
        // 01.99.
        Start(record: 65430);
        Assert.True(Engine.Objects.First(g => g.name == "ChallengeFriend").activeSelf);
        Play.Paced(() => Endless.Dodge(1.5f));
        Assert.Matches(@"^Time: 01\.[2-9]\d$", Play.Text("CurrentScore"));
        Assert.Equal("Best: 1:05.43", Play.Text("CurrentRecord"));
        // Obstacles run at speed 3 and at 3.2 after 4.5 s. No PowerUp_ objects are spawned.
        Assert.All(Endless.Obstacles(true).Concat(Endless.Obstacles(false)), b => Assert.Equal(3f, b.ScrollingSpeed));
        Play.Paced(() => Endless.Dodge(3f));
        Assert.All(Endless.Obstacles(true).Concat(Endless.Obstacles(false)), b => Assert.Equal(3.2f, b.ScrollingSpeed, 3));
        Assert.DoesNotContain(Engine.Objects, g => g.name.StartsWith("PowerUp_"));
    }

    [Fact]
    public void ASavedSeedReplaysTheSameObstaclesAndZeroDrawsAFreshOne()
    {
        // Seed 123 gives the same snapshot on reload, while a saved 0 draws a different run.
        Start(seed: 123);
        string first = Snapshot();
        Play.Run("load EndlessLevel", "wait 0.05");
        Assert.Equal(first, Snapshot());
        Assert.Contains("RND SEED: 123", Play.Printed);
        PlayerPrefs.SetInt("RadomSeed", 0);
        Play.Run("load EndlessLevel", "wait 0.05");
        Assert.NotEqual(first, Snapshot());
    }

    [Fact]
    public void GameOverSavesABeatenTimeAndPostsItInHundredths()
    {
        Start();
        Lev5GPlayManager.Instance.Authenticate();
        Play.Paced(() => Endless.Dodge(0.5f));
        Endless.Lose();
        int record = PlayerPrefs.GetInt("RecordScore_TimeAttack");
        // 0.5 s of play must save at least 400 ms. The post uses hundredths, so 520 ms, for
        // example, is reported as 52.
        Assert.True(record >= 400);
        Assert.Equal("Best: " + Lev5UtilityScript.FormatTime(TimeSpan.FromMilliseconds(record)), Play.Text("Best"));
        Assert.Contains("Google Play: ReportScore " + record / 10 + " to LEADERBOARD_TIME_ATTACK_ID", Play.Printed);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalGames_TimeAttack"));

        // A saved record larger than the time played is kept after the next game over.
        PlayerPrefs.SetInt("RecordScore_TimeAttack", 100000000);
        Play.Run("load EndlessLevel", "wait 0.1");
        Endless.Lose();
        Assert.Equal(100000000, PlayerPrefs.GetInt("RecordScore_TimeAttack"));
    }

    [Fact]
    public void ChallengeFriendIsHiddenInArcade()
    {
        Play.Start("EndlessLevel");
        Play.Run("wait 0.05");
        // In arcade mode the ChallengeFriend object exists but is inactive.
        Assert.False(Engine.Objects.First(g => g.name == "ChallengeFriend").activeSelf);
    }
}
