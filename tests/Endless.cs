// Plays EndlessLevel: finds what is on screen and dodges the obstacles as a player would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Endless
{
    public static Lev5PlayerScript Player(bool left)
    {
        return Play.Get<Lev5PlayerScript>(left ? "PlayerLeft" : "PlayerRight");
    }

    /// <summary>
    /// The obstacles on screen on that half.
    /// </summary>
    public static List<Lev5BranchScript> Obstacles(bool left)
    {
        return Engine.Objects.Where(g => g.tag == "Branch" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Lev5BranchScript>()).Where(b => b.BranchPosition <= 2 == left).ToList();
    }

    /// <summary>
    /// The obstacles and power-ups on screen on that half.
    /// </summary>
    public static List<Component> Spawned(bool left)
    {
        return Obstacles(left).Cast<Component>().Concat(Engine.Objects.Where(g => g.activeInHierarchy && g.name.StartsWith("PowerUp_"))
            .Select(g => g.GetComponent<Lev5PowerUpScript>()).Where(p => p.PowerUpPosition <= 2 == left)).ToList();
    }

    public static float LaneX(bool left, string lane)
    {
        return (left ? -1.5f : 1.5f) + (lane == "L" ? -0.6f : 0.6f);
    }

    /// <summary>
    /// How far below the runner the next obstacle or power-up not yet taken of that lane is,
    /// counting one that is still passing it.
    /// </summary>
    public static float Gap(bool left, string lane)
    {
        float x = LaneX(left, lane);
        return Spawned(left).Where(b =>
        {
            BoxCollider2D box = b.GetComponent<BoxCollider2D>();
            bool taken = b is Lev5PowerUpScript powerUp && powerUp.StopMoving;
            return box.enabled && !taken && Math.Abs(b.transform.position.x + box.offset.x - x) < 0.3f && 2.5f - b.transform.position.y >= -0.45f;
        }).Select(b => 2.5f - b.transform.position.y).DefaultIfEmpty(float.MaxValue).Min();
    }

    /// <summary>
    /// Runs frames, moving a runner to the other lane when something comes at it there and the
    /// other lane's next one is further away, until the time is up or the condition holds.
    /// </summary>
    public static void Dodge(float seconds, Func<bool> until = null, bool leftStandsStill = false)
    {
        for (int i = 0; i < seconds * 60f && (until == null || !until()); i++)
        {
            foreach (bool left in leftStandsStill ? new[] { false } : new[] { true, false })
            {
                Lev5PlayerScript runner = Player(left);
                float gap = Gap(left, runner.ScreenPos);
                if (gap <= 2.5f && Gap(left, runner.ScreenPos == "L" ? "R" : "L") > gap + 0.5f)
                {
                    Engine.Key(left ? KeyCode.Q : KeyCode.P);
                }
            }
            Program.Wait(1f / 60f);
        }
    }

    /// <summary>
    /// Dodges until the next power-up comes up on that half, or a notification halts the game.
    /// </summary>
    public static Lev5PowerUpScript Next(bool left)
    {
        Lev5PowerUpScript powerUp = null;
        Dodge(120f, () => (powerUp = Engine.Objects.Where(g => g.activeInHierarchy && g.name.StartsWith("PowerUp_"))
            .Select(g => g.GetComponent<Lev5PowerUpScript>())
            .FirstOrDefault(p => !p.StopMoving && p.CurrentPlayer == Player(left).gameObject)) != null || Program.Find("PowerUpNotification") != null);
        Xunit.Assert.False(Over);
        return powerUp;
    }

    /// <summary>
    /// Makes the power-up the one asked for and lets it reach the runner, in a frame where no
    /// obstacle scores.
    /// </summary>
    public static void Give(Lev5PowerUpScript powerUp, string icon)
    {
        if (powerUp == null)
        {
            return;
        }
        Settle();
        powerUp.SetRandomPowerUp(Resources.Load<Sprite>("Themes/Cartoon/PowerUps/lev5icons_" + icon));
        powerUp.transform.position = powerUp.CurrentPlayer.transform.position;
        Engine.Step();
    }

    /// <summary>
    /// Dodges until no obstacle is about to score.
    /// </summary>
    public static void Settle()
    {
        Dodge(1f, () => !Obstacles(true).Concat(Obstacles(false)).Any(b => b.GetComponent<BoxCollider2D>().enabled && b.transform.position.y > 3.3f && b.transform.position.y <= 3.5f));
    }

    public static void Take(string icon, bool left)
    {
        Give(Next(left), icon);
    }

    public static int Score
    {
        get { return int.Parse(Play.Text("CurrentScore").Replace("Score: ", ""), System.Globalization.NumberStyles.AllowThousands); }
    }

    public static bool Over
    {
        get { return Program.Find("GameOverPanel") != null; }
    }

    /// <summary>
    /// Stands still until an obstacle ends the game.
    /// </summary>
    public static void Lose()
    {
        for (int i = 0; i < 60 * 120 && !Over; i++)
        {
            Engine.Step();
        }
    }
}
