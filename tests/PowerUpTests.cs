// The power-ups of EndlessLevel, each taken by a runner during play.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PowerUpTests
{
    /// <summary>
    /// Runs EndlessLevel from a fresh load with English set, so that text and sprite names asserted
    /// later match the English assets.
    /// </summary>
    private static void Start()
    {
        Play.Start("EndlessLevel");
        PlayerPrefs.SetString("Language", "en");
        Play.Run("load EndlessLevel", "wait 0.05");
    }

    /// <summary>
    /// Waits up to 3 s for that half to show an obstacle, then reads the speed of the newest one.
    /// The speed comparisons below pair the two halves through this method.
    /// </summary>
    private static float Speed(bool left)
    {
        Endless.Dodge(3f, () => Endless.Obstacles(left).Any());
        return Endless.Obstacles(left).Last().ScrollingSpeed;
    }

    /// <summary>
    /// A shield raises the left runner's lives from 1 to 2 and shows a shield with the number
    /// sprite text_1. The first obstacle hit takes it back to 1 life and removes the shield, and
    /// the game goes on.
    /// </summary>
    [Fact]
    public void ShieldAddsALifeThatAnObstacleTakesInsteadOfTheGame()
    {
        Start();
        Lev5PowerUpScript shield = Endless.Next(true);
        Endless.Give(shield, "shield");
        Assert.Equal("GetPowerUp", shield.GetComponent<Animator>().lastTrigger);
        Assert.Equal(2, Endless.Player(true).Get_Life());
        Assert.NotNull(Program.Find("PlayerLeftShield"));
        Assert.Equal("text_1", Play.Get<SpriteRenderer>("PlayerLeftShieldNumber").sprite.name);
        Endless.Dodge(60f, () => Endless.Player(true).Get_Life() == 1, true);
        Assert.Null(Program.Find("PlayerLeftShield"));
        Assert.False(Endless.Over);
    }

    [Fact]
    public void ClockSlowsAndShuttleSpeedsThatHalfFor5Seconds()
    {
        // Clock on the left half takes 0.5 from its speed against the right half, and shuttle on
        // the right adds 1. Each effect is gone after 5.1 s, when the two halves match again to 3
        // decimals.
        Start();
        Endless.Take("clock", true);
        Assert.Equal(Speed(false) - 0.5f, Speed(true), 3);
        Endless.Dodge(5.1f);
        Assert.Equal(Speed(false), Speed(true), 3);
        Endless.Take("shuttle", false);
        Assert.Equal(Speed(true) + 1f, Speed(false), 3);
        Endless.Dodge(5.1f);
        Assert.Equal(Speed(true), Speed(false), 3);

        // After a brief pause the shuttle still wears off once, 5 s of play after it was taken.
        Endless.Take("shuttle", false);
        Play.Run("send Canvas PauseGame", "wait 0.1", "send Canvas PauseGame", "wait 3.1");
        Endless.Dodge(5.1f);
        Assert.Equal(Speed(true), Speed(false), 3);
    }

    [Fact]
    public void PointsAddAndTakeButNeverBelowZero()
    {
        // The three icons alternate halves (left, right, left) through i % 2. Score is read after
        // Settle and just before Give, so each assert sees only that icon's change: +10, +5 and
        // then -5.
        Start();
        int[] changes = { 10, 5, -5 };
        string[] icons = { "point10", "point", "nopoints" };
        for (int i = 0; i < icons.Length; i++)
        {
            Lev5PowerUpScript next = Endless.Next(i % 2 == 0);
            Endless.Settle();
            int before = Endless.Score;
            Endless.Give(next, icons[i]);
            Assert.Equal(before + changes[i], Endless.Score);
        }
        // Takes 10 at a time with a floor of zero. From 7, for example, the expected value is
        // Max(0, -3) = 0, which also ends the loop.
        while (Endless.Score > 0)
        {
            Lev5PowerUpScript next = Endless.Next(true);
            Endless.Settle();
            int before = Endless.Score;
            Endless.Give(next, "nopoints10");
            Assert.Equal(System.Math.Max(0, before - 10), Endless.Score);
        }
    }

    [Fact]
    public void LockFreezesTheRunnerFor2Seconds()
    {
        // The lock tints the left runner and ignores a Q press at 0.5 s. After 2.6 s in all, Q
        // moves it to the other lane and its x lands on that lane's x.
        Start();
        Endless.Take("lock", true);
        Assert.Equal(Lev5UtilityScript.ConvertColor(61, 125, 171, 255), Play.Get<SpriteRenderer>("PlayerLeft").color);
        string lane = Endless.Player(true).ScreenPos;
        Play.Run("key Q", "wait 0.5");
        Assert.Equal(lane, Endless.Player(true).ScreenPos);
        Play.Run("wait 1.6", "key Q", "wait 0.5");
        Assert.NotEqual(lane, Endless.Player(true).ScreenPos);
        Assert.Equal(Endless.LaneX(true, Endless.Player(true).ScreenPos), Program.Find("PlayerLeft").transform.position.x, 3);
    }

    [Fact]
    public void BoltClearsTheObstaclesOfTheRunnersLane()
    {
        Start();
        Lev5PowerUpScript bolt = Endless.Next(false);
        // Takes the right half's obstacles in the runner's current lane that still collide. The
        // prefix is RLBranch when the runner is at "L" and RRBranch otherwise.
        System.Func<System.Collections.Generic.List<Lev5BranchScript>> inLane = () => Endless.Obstacles(false)
            .Where(b => b.name.StartsWith(Endless.Player(false).ScreenPos == "L" ? "RLBranch" : "RRBranch") && b.GetComponent<BoxCollider2D>().enabled).ToList();
        Endless.Dodge(5f, () => inLane().Any());
        var cleared = inLane();
        Assert.NotEmpty(cleared);
        Endless.Give(bolt, "bolt");
        // Every branch captured before the bolt now has both its collider and its renderer off,
        // while the left half still keeps colliding obstacles.
        Assert.All(cleared, b => Assert.False(b.GetComponent<BoxCollider2D>().enabled || b.GetComponent<SpriteRenderer>().enabled));
        Assert.Contains(Endless.Obstacles(true), b => b.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void TrafficLightStopsThatHalfFor5Seconds()
    {
        // Freezes the left half. The newest obstacle keeps its y for 4.5 s and no new obstacle
        // appears. After 5.5 s in all, it has moved to a higher y.
        Start();
        Lev5PowerUpScript light = Endless.Next(true);
        Endless.Dodge(3f, () => Endless.Obstacles(true).Any());
        Endless.Give(light, "trafficlight");
        Transform stopped = Endless.Obstacles(true).Last().transform;
        float y = stopped.position.y;
        int count = Endless.Obstacles(true).Count;
        Endless.Dodge(4.5f);
        Assert.Equal(y, stopped.position.y);
        Assert.Equal(count, Endless.Obstacles(true).Count);
        Endless.Dodge(1f);
        Assert.True(stopped.position.y > y);
    }

    [Fact]
    public void CloudBringsTheFogAndTakesItAway5SecondsLater()
    {
        // The right fog is at y -4 after 2.6 s and back at -15 after 7.6 s in all.
        Start();
        Endless.Take("cloud", false);
        Endless.Dodge(2.6f);
        Assert.Equal(-4f, Play.Y("FogRight"), 3);
        Endless.Dodge(5f);
        Assert.Equal(-15f, Play.Y("FogRight"), 3);
    }

    [Fact]
    public void FlagMakesTheRunnerImmuneAndBlinkingFor5Seconds()
    {
        // While the flag lasts, the left runner has no active collider and half alpha. After 6 s
        // both are restored.
        Start();
        Endless.Take("flag", true);
        Assert.False(Play.Get<BoxCollider2D>("PlayerLeft").enabled);
        Assert.Equal(0.5f, Play.Get<SpriteRenderer>("PlayerLeft").color.a);
        Endless.Dodge(6f);
        Assert.True(Play.Get<BoxCollider2D>("PlayerLeft").enabled);
        Assert.Equal(1f, Play.Get<SpriteRenderer>("PlayerLeft").color.a);
    }

    [Fact]
    public void SignsInvertTheControlsAndASecondRestoresThem()
    {
        // Taking signs on the left half tints the right runner and makes a tap on the right
        // background move the left runner. A second signs on the right half clears the tint and
        // restores the normal mapping.
        Start();
        Endless.Take("signs", true);
        Assert.Equal(Lev5UtilityScript.ConvertColor(154, 252, 103, 255), Play.Get<SpriteRenderer>("PlayerRight").color);
        TapRightMoves(true);
        Endless.Take("signs", false);
        Assert.Equal(Color.white, Play.Get<SpriteRenderer>("PlayerRight").color);
        TapRightMoves(false);
    }

    private static void TapRightMoves(bool leftRunner)
    {
        Lev5PlayerScript runner = Endless.Player(leftRunner);
        // Waits up to 10 s for Endless.Gap in the lane the runner would move to to exceed 3, then
        // taps once. Only the expected runner may change lane, and its x must match its new lane.
        Endless.Dodge(10f, () => Endless.Gap(leftRunner, runner.ScreenPos == "L" ? "R" : "L") > 3f);
        string left = Endless.Player(true).ScreenPos, right = Endless.Player(false).ScreenPos;
        Play.Run("tap BackgroundRight", "wait 0.5");
        Assert.Equal(leftRunner, left != Endless.Player(true).ScreenPos);
        Assert.Equal(!leftRunner, right != Endless.Player(false).ScreenPos);
        Assert.Equal(Endless.LaneX(leftRunner, Endless.Player(leftRunner).ScreenPos), Endless.Player(leftRunner).transform.position.x, 3);
    }

    [Fact]
    public void DeadEndsTheGame()
    {
        Start();
        Endless.Take("dead", false);
        Assert.True(Endless.Over);
    }

    [Fact]
    public void HundredPointsUnlockTheNextPowerUpAndTheCountdownResumesPlay()
    {
        // Score % 20 == 0 alternates halves on the way up: left at 0, right at 10, left at 20, and
        // so on up to 80.
        Start();
        while (Endless.Score < 80)
        {
            Endless.Take("point10", Endless.Score % 20 == 0);
        }
        Endless.Take("shuttle", false);
        // Point10s go on the left until the unlock notification appears, which the range check
        // puts between 100 and 110. The notification names the +5 point icon and saves it under
        // PowerUp_lev5icons_point.
        while (Program.Find("PowerUpNotification") == null)
        {
            Endless.Take("point10", true);
        }
        Assert.InRange(Endless.Score, 100, 110);
        Assert.Equal("Y", PlayerPrefs.GetString("PowerUp_lev5icons_point"));
        Assert.Equal("Get this Power-Up in order to get +5 Points!", Play.Text("PowerUpNotificationText"));
        Assert.Equal("lev5icons_point", Play.Get<Image>("PowerUpNotificationImage").sprite.name);
        Assert.Equal(Lev5UtilityScript.ConvertColor(124f, 201f, 124f, 255f), Play.Get<Image>("PowerUpNotificationBackGround").color);
        // With the notification shown, the newest left obstacle keeps its y for 2 s.
        Transform halted = Endless.Obstacles(true).Last().transform;
        float y = halted.position.y;
        Play.Run("wait 2");
        Assert.Equal(y, halted.position.y);

        // Hiding the notification starts a countdown showing 3. It shows GO after 2.5 s and is
        // gone 1 s later, and then the halted obstacle moves again.
        Play.Run("send Canvas HidePowerUpNotification", "wait 0.1");
        Assert.Null(Program.Find("PowerUpNotification"));
        Assert.Equal("3", Play.Text("CountDown"));
        Play.Run("wait 2.5");
        Assert.Equal("GO", Play.Text("CountDown"));
        Play.Run("wait 1");
        Assert.Null(Program.Find("CountDown"));
        Assert.True(halted.position.y > y);
        Endless.Take("point10", true);
        Endless.Take("point10", false);
        Assert.True(Endless.Score >= 120);
        // The shuttle taken just before the notification wears off after it, with its leftover time.
        Endless.Dodge(5f);
        Assert.Equal(Speed(true), Speed(false), 3);
    }

    [Fact]
    public void EveryTwentyScoringEventsSpeedUpBothHalvesAndTheMusic()
    {
        // Waits up to 60 s for the music pitch to pass 1. The first speed-up gives pitch 1.002 and
        // speed 1.68 on both halves, with the score between 20 and 30.
        Start();
        Endless.Dodge(60f, () => Play.Get<AudioSource>("Music").pitch > 1f);
        Assert.Equal(1.002f, Play.Get<AudioSource>("Music").pitch, 4);
        Assert.Equal(1.68f, Speed(true), 3);
        Assert.Equal(1.68f, Speed(false), 3);
        Assert.InRange(Endless.Score, 20, 30);
    }
}
