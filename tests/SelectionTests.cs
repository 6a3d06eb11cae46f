// PlayerSelection and the tutorials, played through the host.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests
{
    /// <summary>
    /// The tint of a hero that is not centred on the strip.
    /// </summary>
    private static readonly Color Grey = Lev5UtilityScript.ConvertColor(169f, 169f, 169f, 255f);

    [Fact]
    public void StripOpensOnTheSavedHeroAndArrowsMoveOneHero()
    {
        Play.Start("PlayerSelection");
        Play.Run("wait 0.1");
        // With nothing saved, the strip opens on the first hero, which has no left arrow.
        Assert.Equal("Damon", Play.Text("PlayerName"));
        Assert.Null(Program.Find("ArrowLeft"));
        Assert.Equal(Grey, Play.Get<SpriteRenderer>("ChoosePlayer2").color);
        Assert.Contains("Analytics: screen PlayerSelection", Play.Printed);

        PlayerPrefs.SetString("PlayerCharacter", "Cartoon_Player12");
        Play.Run("load PlayerSelection", "wait 0.1");
        // Heroes are 4 units apart on x: Cartoon_Player12 sits at -44, the last stop with no right
        // arrow, and Scroll_Left brings the strip to -40 and centres ChoosePlayer11.
        Assert.Equal(-44f, Program.Find("PlayerScroller").transform.position.x);
        Assert.Equal("Pietroski", Play.Text("PlayerName"));
        Assert.Null(Program.Find("ArrowRight"));
        Play.Run("send Camera Scroll_Left", "wait 2");
        Assert.Equal(-40f, Program.Find("PlayerScroller").transform.position.x);
        Assert.Equal("Junior", Play.Text("PlayerName"));
        Assert.Equal(Color.white, Play.Get<SpriteRenderer>("ChoosePlayer11").color);
        Assert.NotNull(Program.Find("ArrowRight"));
        Play.Run("send Camera Scroll_Right", "wait 2");
        Assert.Equal("Pietroski", Play.Text("PlayerName"));
    }

    [Fact]
    public void TappingTheCentredHeroSavesItPlaysItsClipAndOpensTheTutorial()
    {
        Play.Start("PlayerSelection");
        Play.Run("wait 0.1", "send Camera Scroll_Right", "wait 2", "tap ChoosePlayer1", "wait 0.1");
        // After scrolling right, ChoosePlayer1 is off centre, so tapping it saves nothing and sets
        // no trigger.
        Assert.Equal("none", PlayerPrefs.GetString("PlayerCharacter", "none"));
        Assert.Null(Play.Get<Animator>("ChoosePlayer1").lastTrigger);
        Play.Run("tap ChoosePlayer2", "wait 0.1");
        // Tapping the centred hero saves it, plays its clip and sets ShowAnimation. After 1 s the
        // Tutorial loads with ComeFrom set to Game.
        Assert.Equal("Cartoon_Player2", PlayerPrefs.GetString("PlayerCharacter"));
        Assert.Equal("Choose_Cartoon_Player2", Play.Get<AudioSource>("Camera").lastOneShot.name);
        Assert.Equal("ShowAnimation", Play.Get<Animator>("ChoosePlayer2").lastTrigger);
        Play.Run("wait 1");
        Assert.Equal("Tutorial", Play.Scene);
        Assert.Equal("Game", PlayerPrefs.GetString("ComeFrom"));

        PlayerPrefs.SetString("GameType", "TimeAttack");
        PlayerPrefs.SetInt("Audio", 0);
        // The reload opens on the saved hero, so ChoosePlayer2 is centred. Audio 0 plays no clip,
        // and TimeAttack loads its own tutorial.
        Play.Run("load PlayerSelection", "wait 0.1", "tap ChoosePlayer2", "wait 1.1");
        Assert.Null(Play.Get<AudioSource>("Camera")?.lastOneShot);
        Assert.Equal("Tutorial_TimeAttack", Play.Scene);

        PlayerPrefs.SetString("GameType", "Arcade");
        // With FirstPlay 1 the tutorial is skipped and the game starts.
        PlayerPrefs.SetInt("FirstPlay", 1);
        Play.Run("load PlayerSelection", "wait 0.1", "tap ChoosePlayer2", "wait 1.1");
        Assert.Equal("EndlessLevel", Play.Scene);
    }

    [Fact]
    public void EscapeOrBackGoesHome()
    {
        Play.Start("PlayerSelection");
        Play.Run("key Escape", "wait 0.1");
        Assert.Equal("MainMenu", Play.Scene);
        Play.Run("load PlayerSelection", "send Camera BackToHome", "wait 0.1");
        Assert.Equal("MainMenu", Play.Scene);
    }

    private static void Page(string text, bool leftArrow, bool back, float x, string next)
    {
        // After 2 s, checks the text, arrows, covers, back button, scroller x and next label. The
        // left arrow appears together with the right cover, and the right arrow with the left
        // cover.
        Play.Run("wait 2");
        Assert.Equal(Lev5UtilityScript.Get_Translation_Value(text), Play.Text("Slide1Text"));
        Assert.Equal(leftArrow, Program.Find("LeftArrow") != null);
        Assert.Equal(!leftArrow, Program.Find("RightArrow") != null);
        Assert.Equal(!leftArrow, Program.Find("LeftCover") != null);
        Assert.Equal(leftArrow, Program.Find("RightCover") != null);
        Assert.Equal(back, Program.Find("BackButton") != null);
        Assert.Equal(x, Program.Find("SlideScroller").transform.position.x);
        Assert.Equal(next, Play.Text("NextText"));
    }

    [Fact]
    public void TutorialWalksSixPagesAndStartsTheGame()
    {
        Play.Start("Tutorial");
        PlayerPrefs.SetString("Language", "en");
        Page("Tutorial_Step1", true, false, 0f, "NEXT >");
        Play.Run("send Camera Next");
        // Pages 1 and 2 both sit at x 0. From page 3 on, each Next moves the scroller 10 units
        // left, until page 6 at -40 holds the power-up panel and PLAY.
        Page("Tutorial_Step2", false, true, 0f, "NEXT >");
        Play.Run("send Camera Next");
        Page("Tutorial_Step3", false, true, -10f, "NEXT >");
        Play.Run("send Camera Next");
        Page("Tutorial_Step4", false, true, -20f, "NEXT >");
        Play.Run("send Camera Next");
        Page("Tutorial_Step5", false, true, -30f, "NEXT >");
        Play.Run("send Camera Next", "wait 2");
        Assert.Null(Program.Find("SlidePanel"));
        Assert.NotNull(Program.Find("SlidePowerUpPanel"));
        Assert.Equal(-40f, Program.Find("SlideScroller").transform.position.x);
        Assert.Equal("PLAY >>", Play.Text("NextText"));
        Play.Run("send Camera Back");
        Page("Tutorial_Step5", false, true, -30f, "NEXT >");
        Play.Run("send Camera Back", "send Camera Back", "send Camera Back");
        Page("Tutorial_Step2", false, true, 0f, "NEXT >");
        Play.Run("send Camera Back");
        Page("Tutorial_Step1", true, false, 0f, "NEXT >");
        // Six Nexts from page 1 go past page 6 and start the game.
        Play.Run("send Camera Next", "send Camera Next", "send Camera Next", "send Camera Next", "send Camera Next", "send Camera Next", "wait 0.1");
        Assert.Equal("EndlessLevel", Play.Scene);
    }

    [Fact]
    public void TutorialFromOptionsFinishesThere()
    {
        Play.Start("Tutorial");
        PlayerPrefs.SetString("ComeFrom", "Options");
        // From Options the last page shows Finish. Both Finish and BackToHome return to Options,
        // while ComeFrom Game goes to MainMenu.
        for (int i = 0; i < 5; i++)
        {
            Play.Run("send Camera Next");
        }
        Assert.Equal("Finish", Play.Text("NextText"));
        Play.Run("send Camera Next", "wait 0.1");
        Assert.Equal("Options", Play.Scene);
        Play.Run("load Tutorial", "send Camera BackToHome", "wait 0.1");
        Assert.Equal("Options", Play.Scene);
        PlayerPrefs.SetString("ComeFrom", "Game");
        Play.Run("load Tutorial", "send Camera BackToHome", "wait 0.1");
        Assert.Equal("MainMenu", Play.Scene);
    }

    [Fact]
    public void TimeAttackTutorialHasThreePages()
    {
        // The time-attack tutorial's last page is Tutorial_Step3 at x -10, whose Next starts the
        // game.
        Play.Start("Tutorial_TimeAttack");
        Play.Run("send Camera Next");
        Page("Tutorial_Step2", false, true, 0f, "NEXT >");
        Play.Run("send Camera Next");
        Page("Tutorial_Step3", false, true, -10f, "PLAY >>");
        Play.Run("send Camera Back");
        Page("Tutorial_Step2", false, true, 0f, "NEXT >");
        Play.Run("send Camera Next", "send Camera Next", "wait 0.1");
        Assert.Equal("EndlessLevel", Play.Scene);
    }
}
