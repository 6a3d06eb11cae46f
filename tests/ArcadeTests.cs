// EndlessLevel in arcade mode, played through the host.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArcadeTests
{
    /// <summary>
    /// Play.Start wipes the saved values and loads the scene once with them empty. The language and
    /// record are then set and the scene is loaded a second time, so its startup reads them.
    /// Without this second load, the record would still be zero.
    /// </summary>
    private static void Start(int record = 0)
    {
        Play.Start("EndlessLevel");
        PlayerPrefs.SetString("Language", "en");
        PlayerPrefs.SetInt("RecordScore", record);
        Engine.Load("EndlessLevel");
    }

    [Fact]
    public void ObstaclesComeUpOnBothHalvesAndScoreWhenPassed()
    {
        // A record of 1000 stays far above anything this test scores, so the Best label should
        // keep showing it. It is formatted with a thousands separator.
        Start(1000);
        // Dodge runs at most 60 frames, stopping as soon as anything is on the left half. Single
        // then requires exactly one spawn there. With precision 0, its height only has to round to
        // -6.5, well below the runner line at y 2.5 that Gap measures from.
        Endless.Dodge(1f, () => Endless.Spawned(true).Any());
        Assert.Equal(-6.5f, Endless.Spawned(true).Single().transform.position.y, 0);
        Endless.Dodge(1f, () => Endless.Spawned(false).Any());
        Assert.NotEmpty(Endless.Spawned(false));
        Assert.Equal("Score: 0", Play.Text("CurrentScore"));
        // Dodge gives up to 720 frames, and stops on the first change of the label. That change
        // should be the first obstacle passed, giving exactly one point.
        Endless.Dodge(12f, () => Play.Text("CurrentScore") != "Score: 0");
        Assert.Equal("Score: 1", Play.Text("CurrentScore"));
        Assert.Equal("Best: 1,000", Play.Text("CurrentRecord"));
        string[] labels = { "NewPointL1", "NewPointL2", "NewPointR1", "NewPointR2" };
        // The test accepts whichever of the four point labels was used. It only requires one of
        // them to show +1 with its animator last triggered to start.
        Assert.Contains(labels, l => Play.Text(l) == "+1" && Play.Get<Animator>(l).lastTrigger == "StartAnimation");
    }

    [Fact]
    public void KeysAndTapsSwitchLanesWithATilt()
    {
        Start();
        // After 0.05 s the left runner is still mid-switch and tilted. After 0.5 s more it sits
        // upright in its L lane, LaneX(true, "L") = -1.5 - 0.6 = -2.1.
        Play.Run("key Q", "wait 0.05");
        Assert.NotEqual(0f, Program.Find("PlayerLeft").transform.rotation.z);
        Play.Run("wait 0.5");
        Assert.Equal(-2.1f, Program.Find("PlayerLeft").transform.position.x, 3);
        Assert.Equal(0f, Program.Find("PlayerLeft").transform.rotation.z);
        // P moves the right runner into its L lane, 1.5 - 0.6 = 0.9.
        Play.Run("key P", "wait 0.5");
        Assert.Equal(0.9f, Program.Find("PlayerRight").transform.position.x, 3);
        // A tap on either background toggles that half's runner like its key does. This gives -1.5
        // + 0.6 = -0.9 on the left and 1.5 + 0.6 = 2.1 on the right.
        Play.Run("tap BackgroundLeft", "wait 0.5", "tap BackgroundRight", "wait 0.5");
        Assert.Equal(-0.9f, Program.Find("PlayerLeft").transform.position.x, 3);
        Assert.Equal(2.1f, Program.Find("PlayerRight").transform.position.x, 3);
    }

    [Fact]
    public void PassingTheRecordShowsTheLineAndTheMessageOnce()
    {
        // A record of 2 is low enough for the record line to appear within ten seconds of dodging.
        Start(2);
        Endless.Dodge(10f, () => Program.Find("RecordLine") != null);
        GameObject line = Program.Find("RecordLine");
        // Abs accepts the line at 2.72 on either side of the centre.
        Assert.Equal(2.72f, System.Math.Abs(line.transform.position.x), 3);
        float y = line.transform.position.y;
        // One more second of play must move the line up, as obstacles move.
        Endless.Dodge(1f);
        Assert.True(line.transform.position.y > y);
        // Reaching 3 beats the record of 2, so the Best label follows the score and the record
        // message is triggered.
        Endless.Dodge(15f, () => Play.Text("CurrentScore") == "Score: 3");
        Assert.Equal("Best: 3", Play.Text("CurrentRecord"));
        Assert.Equal("StartAnimation", Play.Get<Animator>("NewRecordMessage").lastTrigger);
        // Clearing the trigger makes any later trigger visible. At score 4 it must stay null, so
        // the message plays only once per game.
        Play.Get<Animator>("NewRecordMessage").lastTrigger = null;
        Endless.Dodge(15f, () => Play.Text("CurrentScore") == "Score: 4");
        Assert.Null(Play.Get<Animator>("NewRecordMessage").lastTrigger);
    }

    [Fact]
    public void AnObstacleEndsTheGameAndABeatenRecordIsSavedAndPosted()
    {
        Start();
        // Signing in here lets the end of the game post the beaten record to the leaderboard.
        Lev5GPlayManager.Instance.Authenticate();
        Endless.Dodge(30f, () => Play.Text("CurrentScore") == "Score: 2");
        Endless.Lose();
        Assert.True(Endless.Over);
        // Of the two runners, the first one whose colour is not white must be the dark red hit
        // colour.
        Assert.Equal(Lev5UtilityScript.ConvertColor(122, 10, 10, 255), new[] { true, false }.Select(l => Endless.Player(l).GetComponent<SpriteRenderer>().color).First(c => !c.Equals(Color.white)));
        int score = PlayerPrefs.GetInt("RecordScore");
        // The score may grow past 2 before the hit ends the game, so only a lower bound is
        // checked.
        Assert.True(score >= 2);
        Assert.Equal("Best: " + score, Play.Text("Best"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalGames"));
        Assert.Equal(score, PlayerPrefs.GetInt("Stat_TotPoints"));
        Assert.Contains("Google Play: ReportScore " + score + " to LEADERBOARD_ARCADE_ID", Play.Printed);
        Assert.Contains("Ads: interstitial shown YOUR_INTERSTITIAL_AD_UNIT_ID", Play.Printed);

        // The second game keeps the saved values. Its record of 1000 is not beaten, so the record
        // is kept. The total of games played counts both games. This panel's Best label has no
        // thousands separator.
        PlayerPrefs.SetInt("RecordScore", 1000);
        Play.Run("load EndlessLevel", "wait 0.1");
        Endless.Lose();
        Assert.True(Endless.Over);
        Assert.Equal(1000, PlayerPrefs.GetInt("RecordScore"));
        Assert.Equal("Best: 1000", Play.Text("Best"));
        Assert.Equal(2, PlayerPrefs.GetInt("TotalGames"));
    }

    [Fact]
    public void SpaceFreezesAndUnfreezesTime()
    {
        Start();
        Endless.Dodge(5f, () => Endless.Obstacles(true).Any());
        Transform obstacle = Endless.Obstacles(true).First().transform;
        // The height is read only after the 0.5 s wait, so the freeze is already in place. The
        // later 1 s wait must leave both the time scale and the obstacle unchanged.
        Play.Run("key Space", "wait 0.5");
        float y = obstacle.position.y;
        Play.Run("wait 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(y, obstacle.position.y);
        Play.Run("key Space", "wait 0.5");
        Assert.True(obstacle.position.y > y);
    }
}
