// The prototype levels Level1 to Level4, played through the host.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PrototypeTests
{
    /// <summary>
    /// Returns the newest object with that name, or null when there is none.
    /// </summary>
    private static GameObject Ball(string name = "PlayerBall(Clone)")
    {
        return Engine.Objects.LastOrDefault(g => g.name == name);
    }

    [Fact]
    public void Level1BallsFlyToTheMiddleAndEndByWhatTheyHit()
    {
        Play.Start("Level1");
        // The left cannon's ball has direction L and is already past x -2.1, where cannon balls
        // start.
        Play.Run("wait 0.1", "tap CannonLeft", "wait 0.05");
        GameObject ball = Ball();
        Assert.Equal("L", ball.GetComponent<BallScript>().BallDirection);
        Assert.True(ball.transform.position.x > -2.1f);
        Play.Run("wait 0.5");
        Assert.Equal(Color.green, ball.GetComponent<SpriteRenderer>().color);
        Play.Run("wait 0.7");
        // A destroyed Unity object converts to false, so this checks that the ball is gone about
        // 1.2 s after the tap.
        Assert.False(ball);

        Play.Run("tap CannonRightMiddle", "wait 0.3");
        ball = Ball();
        Assert.Equal("R", ball.GetComponent<BallScript>().BallDirection);
        Assert.Equal(Color.red, ball.GetComponent<SpriteRenderer>().color);
        Play.Run("wait 0.6");
        Assert.False(ball);

        // A tap on CannonLeftHigh leaves no ball after 0.5 s.
        Play.Run("tap CannonLeftHigh", "wait 0.5");
        Assert.Null(Ball());
    }

    [Fact]
    public void Level1LineMovesDownAndTurnsABallRed()
    {
        Play.Start("Level1");
        // The line starts at y 4. It is near -6 after 3 s and near -16 after 3 s more, moving 10
        // units every 3 s. Escape puts it back near the top.
        Assert.Equal(4f, Play.Y("Line"));
        Play.Run("wait 1.95", "tap CannonLeft", "wait 0.1");
        Assert.Equal(Color.red, Ball().GetComponent<SpriteRenderer>().color);
        Play.Run("wait 0.95");
        Assert.InRange(Play.Y("Line"), -6.1f, -5.9f);
        Play.Run("wait 3");
        Assert.InRange(Play.Y("Line"), -16.1f, -15.9f);
        Play.Run("key Escape", "wait 0.05");
        Assert.True(Play.Y("Line") > 3.5f);
        Play.Run("send Canvas LoadScene Level3", "wait 0.05");
        Assert.Equal("Level3", Play.Scene);
    }

    [Fact]
    public void Level2GrowsBoxesUnderTheLineUntilTheGeneratorMeetsABound()
    {
        // Box1 is a child of Line, so it moves with it. The offset check after 2.35 s shows its
        // gap to the line holding while the line reaches about -9.5.
        Play.Start("Level2");
        Play.Run("wait 0.35");
        GameObject box = Program.Find("Box1");
        Assert.Equal(Program.Find("Line").transform, box.transform.parent);
        Assert.Equal(1f, Play.Y("Generator"), 3);
        Assert.Contains("UnityEngine.Sprite", Play.Printed);
        Play.Run("wait 0.3");
        Assert.NotNull(Program.Find("Box2"));
        float offset = box.transform.position.y - Play.Y("Line");
        Play.Run("wait 2.35");
        Assert.InRange(Play.Y("Line"), -9.6f, -9.4f);
        Assert.Equal(offset, box.transform.position.y - Play.Y("Line"), 3);
        Play.Run("wait 0.5");
        // The generator is gone once the line has run for about 3 s, and reloading with Escape
        // brings it back.
        Assert.Null(Program.Find("Generator"));
        Play.Run("key Escape", "wait 0.05");
        Assert.NotNull(Program.Find("Generator"));
    }

    [Fact]
    public void Level3BoxesRiseAndComeBackBelowWhileTheTimerRunsOut()
    {
        Play.Start("Level3");
        Play.Run("wait 0.05");
        // The level holds 15 boxes named LinePrefab_1 to _15, each with one of four shape sprites
        // and all below y -5 at the start.
        List<GameObject> boxes = Enumerable.Range(1, 15).Select(i => Program.Find("LinePrefab_" + i)).ToList();
        string[] shapes = { "circle", "cube", "rhombus", "triangle" };
        Assert.All(boxes, b => Assert.Contains(b.GetComponent<SpriteRenderer>().sprite.name, shapes));
        Assert.True(boxes.Max(b => b.transform.position.y) < -5f);
        Assert.Equal("15.9", Play.Text("TimeText"));
        Play.Run("wait 3.5");
        Assert.True(boxes[0].transform.position.y > 3f);
        Play.Run("wait 0.9");
        // After 4.4 s the first box has come back below the last one, one height of the last box
        // under it.
        Assert.Equal(boxes[14].transform.position.y - Height(boxes[14]), boxes[0].transform.position.y, 3);
        // The timer turns magenta at about 6.35 s, red at 11.35 s and reads 0.0 at 15.35 s,
        // counted from the load.
        TimerRunsOut("wait 1.9", boxes[3].transform);

        Play.Run("send CannonLeft CannonLeft_Click", "send CannonRight CannonRight_Click");
        List<GameObject> balls = Engine.Objects.Where(g => g.name == "PlayerBall(Clone)").ToList();
        // The two balls start at x -2.1 and 2.1. After 0.1 s both have moved toward the middle.
        Assert.Equal(new[] { -2.1f, 2.1f }, balls.Select(b => b.transform.position.x));
        Play.Run("wait 0.1");
        Assert.True(balls[0].transform.position.x > -2f && balls[1].transform.position.x < 2f);
        Play.Run("key Escape", "wait 0.05");
        Assert.Equal("15.9", Play.Text("TimeText"));
    }

    [Fact]
    public void Level3BallStopsRedAtTheRisingBoxesAndIsGoneHalfASecondLater()
    {
        Play.Start("Level3");
        // Fired at 3 s, when the boxes are rising, the left ball stays left of x 0, turns red, and
        // is destroyed within 0.5 s.
        Play.Run("wait 3", "send CannonLeft CannonLeft_Click", "wait 0.3");
        GameObject ball = Ball();
        Assert.True(ball.transform.position.x < 0f);
        Assert.Equal(Color.red, ball.GetComponent<SpriteRenderer>().color);
        Play.Run("wait 0.5");
        Assert.False(ball);
    }

    /// <summary>
    /// Runs the timer on to magenta, red and 0.0, after which the box stands still.
    /// </summary>
    private static void TimerRunsOut(string untilMagenta, Transform box)
    {
        Play.Run(untilMagenta);
        Assert.Equal(Color.magenta, Play.Get<UnityEngine.UI.Text>("TimeText").color);
        Play.Run("wait 5");
        Assert.Equal(Color.red, Play.Get<UnityEngine.UI.Text>("TimeText").color);
        Play.Run("wait 4");
        Assert.Equal("0.0", Play.Text("TimeText"));
        float y = box.position.y;
        Play.Run("wait 0.5");
        Assert.Equal(y, box.position.y);
    }

    private static List<GameObject> Boxes()
    {
        // Only active boxes count, so a box that has been turned off drops out of every later
        // search.
        return Engine.Objects.Where(g => g.name.StartsWith("LinePrefab_") && g.activeInHierarchy).ToList();
    }

    private static float Height(GameObject box)
    {
        return box.GetComponent<SpriteRenderer>().bounds.size.y;
    }

    /// <summary>
    /// Waits until a box of that kind alone will cross the left cannon's line while its ball goes
    /// through the column, then taps the cannon.
    /// </summary>
    private static void FireThrough(string kind)
    {
        // Steps the engine one frame at a time, at most 60 * 120 = 7200 steps, and fails if no
        // fitting box comes up.
        float y = Play.Y("CannonLeft");
        for (int i = 0; i < 60 * 120; i++)
        {
            List<GameObject> boxes = Boxes();
            // The box must reach from at or above the cannon's y down to 1.4 below it, covering
            // the whole path the ball passes through.
            GameObject box = boxes.FirstOrDefault(b => b.GetComponent<SpriteRenderer>().sprite.name.StartsWith(kind)
                && b.transform.position.y - Height(b) / 2f <= y - 1.4f && b.transform.position.y + Height(b) / 2f >= y);
            // Any other box whose span meets the band from y - 1.4 to y + 0.2 blocks the shot. The
            // test b.top + 1.2 > y - 0.2 is the same as b.top > y - 1.4.
            if (box != null && !boxes.Any(b => b != box && b.transform.position.y - Height(b) / 2f < y + 0.2f && b.transform.position.y + Height(b) / 2f + 1.2f > y - 0.2f))
            {
                Play.Run("tap CannonLeft", "wait 0.6");
                return;
            }
            Engine.Step();
        }
        Assert.Fail("no " + kind + " box came up");
    }

    [Fact]
    public void Level4BoxesAreStackedEdgeToEdgeAndComeBackBelowWithANewStyle()
    {
        Play.Start("Level4");
        Play.Run("wait 0.05");
        List<GameObject> boxes = Enumerable.Range(1, 20).Select(i => Program.Find("LinePrefab_" + i)).ToList();
        for (int i = 1; i < 20; i++)
        {
            // Each centre sits half the sum of the two heights above the next box's centre, so the
            // 20 boxes are stacked edge to edge, going downward.
            Assert.Equal((Height(boxes[i - 1]) + Height(boxes[i])) / 2f, boxes[i - 1].transform.position.y - boxes[i].transform.position.y, 3);
        }
        Assert.All(boxes, b =>
        {
            BoxCollider2D box = b.GetComponent<BoxCollider2D>();
            // Only box_full has a solid collider, and every collider is as tall as its sprite.
            Assert.Equal(b.GetComponent<SpriteRenderer>().sprite.name != "box_full", box.isTrigger);
            Assert.Equal(Height(b), box.size.y, 3);
        });
        GameObject first = boxes[0];
        float top = first.transform.position.y;
        // The wait is the distance from the first box's y to 7.05 divided by 3. A start at 1.05,
        // for example, gives 2 s.
        Play.Run("wait " + ((7.05f - top) / 3f).ToString(System.Globalization.CultureInfo.InvariantCulture));
        // By then the first box has wrapped to become the lowest box.
        Assert.Equal(Boxes().Min(b => b.transform.position.y), first.transform.position.y);
        // Placed before the last box's step of this frame: one step's worth further down.
        Assert.Equal((Height(boxes[19]) + Height(first)) / 2f + 0.05f, boxes[19].transform.position.y - first.transform.position.y, 3);
        Play.Run("key Escape", "wait 0.05");
        // Escape reloads the level, and the first box is back within 0.2 of its start.
        Assert.InRange(Play.Y("LinePrefab_1"), top - 0.2f, top + 0.2f);

        Play.Run("wait 0.45");
        // 0.45 s after the reload the timer reads 15.4 s. Once it has run out, a cannon tap makes
        // no ball.
        Assert.Equal("15.4 s", Play.Text("TimeText"));
        TimerRunsOut("wait 6", Program.Find("LinePrefab_1").transform);
        Play.Run("tap CannonLeft", "wait 0.05");
        Assert.Null(Ball("Player4(Clone)"));
    }

    [Fact]
    public void Level4ScoresThroughOpenBoxesAndBoundsAndKeepsTheBest()
    {
        Play.Start("Level4");
        // A draw whose open boxes come up before the timer runs out.
        UnityEngine.Random.seed = 2;
        // The scene is reloaded so that the level starts with the seed just set.
        Play.Run("load Level4");
        FireThrough("box_open_right");
        // The open box gives 1 point and a best score of 1, which flashes the HSPanel for under a
        // second. The transparent box then brings the score to 3 without showing the panel again.
        Assert.Equal("1", Play.Text("PointText"));
        Assert.Equal(1, PlayerPrefs.GetInt("HS"));
        Assert.Contains(Boxes(), b => b.GetComponent<SpriteRenderer>().sprite.name == "happy_face");
        Assert.Equal("Flashing", Play.Get<Animator>("HSPanel").lastTrigger);
        Play.Run("wait 1");
        Assert.Null(Program.Find("HSPanel"));
        FireThrough("box_transparent");
        Assert.Equal("3", Play.Text("PointText"));
        Assert.Equal(3, PlayerPrefs.GetInt("HS"));
        Assert.Null(Program.Find("HSPanel"));
    }

    [Fact]
    public void Level4SolidBoxesCostLivesUntilTheGameIsOver()
    {
        Play.Start("Level4");
        // Saved before the reload so that the game-over text can show it.
        PlayerPrefs.SetInt("HS", 7);
        Play.Run("load Level4");
        // Each solid box costs one life, and the first takes lives from 3 to 2. At 0 lives the
        // cannons turn gray and fire nothing until StartNewGame restores them.
        FireThrough("box_full");
        Assert.Equal("2", Play.Text("LifeText"));
        FireThrough("box_full");
        FireThrough("box_full");
        Assert.Equal("0", Play.Text("LifeText"));
        Assert.Equal("Your best is 7", Play.Text("HighScoreText"));
        Assert.Equal(Color.gray, Play.Get<SpriteRenderer>("CannonLeft").material.color);
        Play.Run("wait 0.6");
        Assert.Null(Ball("Player4(Clone)"));
        Play.Run("tap CannonLeft", "wait 0.05", "tap CannonRight", "wait 0.05");
        Assert.Null(Ball("Player4(Clone)"));
        Play.Run("send GameOverPanel StartNewGame", "wait 0.05");
        Assert.Null(Program.Find("GameOverPanel"));
        Assert.Equal(Color.white, Play.Get<SpriteRenderer>("CannonLeft").material.color);
    }
}
