// Plays EndlessLevel: finds what is on screen and dodges the obstacles as a player would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Endless
{
    public static Lev5Manager Manager
    {
        get { return Engine.Find("Camera").GetComponent<Lev5Manager>(); }
    }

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
    /// An obstacle in that lane between from and to units below the runner.
    /// </summary>
    private static bool Blocked(bool left, string lane, float from, float to)
    {
        float x = LaneX(left, lane);
        return Spawned(left).Any(b =>
        {
            BoxCollider2D box = b.GetComponent<BoxCollider2D>();
            float below = 2.5f - b.transform.position.y;
            return box.enabled && Math.Abs(b.transform.position.x + box.offset.x - x) < 0.3f && below >= from && below <= to;
        });
    }

    /// <summary>
    /// Runs frames, switching a runner's lane when an obstacle or a power-up comes at it and the other lane is
    /// free, until the time is up or the condition holds.
    /// </summary>
    public static void Dodge(float seconds, Func<bool> until = null)
    {
        for (int i = 0; i < seconds * 60f && (until == null || !until()); i++)
        {
            foreach (bool left in new[] { true, false })
            {
                Lev5PlayerScript runner = Player(left);
                string other = runner.ScreenPos == "L" ? "R" : "L";
                if (Blocked(left, runner.ScreenPos, 0.3f, 2.0f) && !Blocked(left, other, -0.8f, 2.4f))
                {
                    Engine.Key(left ? KeyCode.Q : KeyCode.P);
                }
            }
            Engine.Step();
        }
    }

    /// <summary>
    /// Waits for the next power-up on that half, makes it the one asked for and lets it reach the
    /// runner.
    /// </summary>
    public static Lev5PowerUpScript Take(string icon, bool left)
    {
        Lev5PowerUpScript powerUp = null;
        Dodge(120f, () => (powerUp = Engine.Objects.Where(g => g.activeInHierarchy && g.name.StartsWith("PowerUp_"))
            .Select(g => g.GetComponent<Lev5PowerUpScript>())
            .FirstOrDefault(p => !p.StopMoving && p.CurrentPlayer == Player(left).gameObject)) != null);
        powerUp.SetRandomPowerUp(Resources.Load<Sprite>("Themes/Cartoon/PowerUps/lev5icons_" + icon));
        powerUp.transform.position = Player(left).transform.position;
        Engine.Step();
        return powerUp;
    }

    public static bool Over
    {
        get { return Engine.Find("GameOverPanel") != null; }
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
