/*
 * Runs a tutorial slideshow with two flows: the Time Attack flow has three steps and the other has
 * six. CurrentItem holds the current 1-based step. Next and Back switch on it before changing it
 * by one, so each case describes leaving that step. Each step sets Slide1Text from a
 * "Tutorial_StepN" translation, and some transitions tween SlideScroller by ScrollDelta toward
 * CurrentPosition. On the last step, Next loads EndlessLevel asynchronously, or returns to Options
 * when "ComeFrom" is "Options".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Lev5TutorialScript : MonoBehaviour
{
    #region Variable
    public bool TimeAttackTutorial;

    public GameObject LoadingPanelUI;
    public Text LoadingProgressUI;

    public GameObject SlideScroller;

    public Text UINextButtonText;
    public Text UIBackButtonText;
    public GameObject UIBackButton;

    public Text Slide1Text;

    public GameObject LeftArrow;
    public GameObject RightArrow;
    public GameObject LeftCover;
    public GameObject RightCover;

    public GameObject SlidePanel;
    public GameObject SlidePowerUpPanel;

    /// <summary>
    /// Width of one slide in world units; in the six-step flow the scroller targets x 0, 0, -10,
    /// -20, -30 and -40 for steps 1 to 6.
    /// </summary>
    private const float ScrollDelta = 10f;

    private int CurrentItem = 1;
    private float CurrentPosition;

    private string savedLanguage;
    #endregion Variable

    void Awake()
    {
        // Forces a width-to-height ratio of 0.6, for example 600 by 1000, whatever the screen is.
        Camera.main.aspect = 0.6f;
        string currentLang = Lev5UtilityScript.Get_Current_Language();

        // Prepares the scroller for the iTween.MoveTo calls made in Next and Back.
        iTween.Init(SlideScroller.gameObject);

        // Set UI Text
        UINextButtonText.text = Lev5UtilityScript.Get_Translation_Value("Next");
        // Button labels come from the translation table rather than from fixed text.
        UIBackButtonText.text = Lev5UtilityScript.Get_Translation_Value("Back");

        // Enable panel
        SlidePanel.SetActive(true);
        // Step 1 shows the slide panel; the power-up panel is only used on step 6 of the six-step
        // flow.
        SlidePowerUpPanel.SetActive(false);

        // The arrow and cover states for step 1, which the step-2 Back case restores.
        LeftArrow.SetActive(true);
        RightArrow.SetActive(false);
        LeftCover.SetActive(false);
        RightCover.SetActive(true);

        // There is nothing to go back to on step 1, and Back has no case for it.
        UIBackButton.SetActive(false);

        Slide1Text.text = Lev5UtilityScript.Get_Translation_Value("Tutorial_Step1");
    }

    void Start()
    {
        Lev5UtilityScript.GoogleAnalytics_LogScreen(Application.loadedLevelName);
    }

    #region Back Button
    public void BackToHome()
    {
        // The selection screen sets "ComeFrom" to "Game", so only an "Options" value returns to
        // Options.
        if (PlayerPrefs.GetString("ComeFrom") == "Options")
        {
            Application.LoadLevel("Options");
        }
        else
        {
            Application.LoadLevel("MainMenu");
        }
    }
    #endregion Back Button

    #region Back Button
    public void Back()
    {
        #region Time Attack Tutorial
        // Leaving step 2 for step 1 does not scroll, because going from step 1 to step 2 did not
        // scroll either.
        if (TimeAttackTutorial)
        {
            switch (CurrentItem)
            {
                case 2:
                    #region Change Arrow Navigation
                    LeftArrow.SetActive(true);
                    RightArrow.SetActive(false);
                    LeftCover.SetActive(false);
                    RightCover.SetActive(true);

                    UIBackButton.SetActive(false);
                    #endregion Change Arrow Navigation

                    Slide1Text.text = Lev5UtilityScript.Get_Translation_Value("Tutorial_Step1");

                    break;
                case 3:
                    #region Change Arrow Navigation
                    LeftArrow.SetActive(false);
                    RightArrow.SetActive(true);
                    LeftCover.SetActive(true);
                    RightCover.SetActive(false);

                    UIBackButton.SetActive(true);
                    #endregion Change Arrow Navigation

                    // Going from step 3 back to step 2 undoes the scroll that Next made, with a
                    // target x of -10 + 10 = 0.
                    Slide1Text.text = Lev5UtilityScript.Get_Translation_Value("Tutorial_Step2");
                    
                    CurrentPosition += ScrollDelta;
                    iTween.MoveTo(SlideScroller.gameObject, iTween.Hash("x", CurrentPosition,
                        "time", 1.5f, "EaseType", "spring"));

                    // Step 3 of the Time Attack flow labels the button "Start", so it goes back to
                    // "Next".
                    UINextButtonText.text = Lev5UtilityScript.Get_Translation_Value("Next");

                    break;
            }
        }
        #endregion Time Attack Tutorial
        #region Other Level
        else
        {
            switch (CurrentItem)
            {
                case 2:
                    #region Change Arrow Navigation
                    LeftArrow.SetActive(true);
                    RightArrow.SetActive(false);
                    LeftCover.SetActive(false);
                    RightCover.SetActive(true);

                    UIBackButton.SetActive(false);
                    #endregion Change Arrow Navigation

                    // Same restore as in the Time Attack flow, again without a scroll.
                    Slide1Text.text = Lev5UtilityScript.Get_Translation_Value("Tutorial_Step1");

                    break;
                case 3:
                    #region Change Arrow Navigation
                    LeftArrow.SetActive(false);
                    RightArrow.SetActive(true);
                    LeftCover.SetActive(true);
                    RightCover.SetActive(false);

                    UIBackButton.SetActive(true);
                    #endregion Change Arrow Navigation

                    Slide1Text.text = Lev5UtilityScript.Get_Translation_Value("Tutorial_Step2");

                    CurrentPosition += ScrollDelta;
                    iTween.MoveTo(SlideScroller.gameObject, iTween.Hash("x", CurrentPosition,
                        "time", 1.5f, "EaseType", "spring"));

                    break;
                case 4:
                    // From step 4 back to step 3, the target x goes from -20 to -10.
                    Slide1Text.text = Lev5UtilityScript.Get_Translation_Value("Tutorial_Step3");

                    CurrentPosition += ScrollDelta;
                    iTween.MoveTo(SlideScroller.gameObject, iTween.Hash("x", CurrentPosition,
                        "time", 1.5f, "EaseType", "spring"));
                    break;
                case 5:
                    Slide1Text.text = Lev5UtilityScript.Get_Translation_Value("Tutorial_Step4");

                    CurrentPosition += ScrollDelta;
                    iTween.MoveTo(SlideScroller.gameObject, iTween.Hash("x", CurrentPosition,
                        "time", 1.5f, "EaseType", "spring"));

                    break;
                case 6:
                    // Leaving step 6 brings the slide panel back in place of the power-up panel.
                    SlidePanel.SetActive(true);
                    SlidePowerUpPanel.SetActive(false);

                    CurrentPosition += ScrollDelta;
                    iTween.MoveTo(SlideScroller.gameObject, iTween.Hash("x", CurrentPosition,
                        "time", 1.5f, "EaseType", "spring"));

                    // Steps 1 to 5 use "Next"; step 6 showed "Start" or "BackFromTutorial".
                    UINextButtonText.text = Lev5UtilityScript.Get_Translation_Value("Next");
                    break;
            }
        }
        #endregion Other Level

        // The step changes only after the switch, so each case above is keyed on the step being
        // left.
        CurrentItem--;
    }
    #endregion Back Button

    #region Next Button
    public void Next()
    {
        #region Time Attack Tutorial
        if (TimeAttackTutorial)
        {
            switch (CurrentItem)
            {
                case 1:
                    #region Change Arrow Navigation
                    // Going from step 1 to step 2 changes only the text and navigation and does
                    // not scroll.
                    SlidePanel.SetActive(true);
                    SlidePowerUpPanel.SetActive(false);
                    LeftArrow.SetActive(false);
                    RightArrow.SetActive(true);
                    LeftCover.SetActive(true);
                    RightCover.SetActive(false);

                    UIBackButton.SetActive(true);
                    #endregion Change Arrow Navigation

                    Slide1Text.text = Lev5UtilityScript.Get_Translation_Value("Tutorial_Step2");

                    break;
                case 2:
                    Slide1Text.text = Lev5UtilityScript.Get_Translation_Value("Tutorial_Step3");
                    
                    #region Scroll Right when press Right button
                    // From step 2 to step 3, the target x goes from 0 to -10.
                    CurrentPosition -= ScrollDelta;
                    iTween.MoveTo(SlideScroller.gameObject, iTween.Hash("x", CurrentPosition,
                        "time", 1.5f, "EaseType", "spring"));
                    #endregion Scroll Right when press Right button
                    
                    // Step 3 is the last Time Attack step, so Next now reads "Start".
                    UINextButtonText.text = Lev5UtilityScript.Get_Translation_Value("Start");
                    break;
                case 3:
                    // A Next press on step 3 starts loading the endless level.
                    StartCoroutine(LoadLevelAsync("EndlessLevel"));
                    break;
            }
        }
        #endregion Time Attack Tutorial
        #region Other Level
        else
        {
            switch (CurrentItem)
            {
                case 1:
                    #region Change Arrow Navigation
                    SlidePanel.SetActive(true);
                    SlidePowerUpPanel.SetActive(false);
                    LeftArrow.SetActive(false);
                    RightArrow.SetActive(true);
                    LeftCover.SetActive(true);
                    RightCover.SetActive(false);

                    UIBackButton.SetActive(true);
                    #endregion Change Arrow Navigation

                    Slide1Text.text = Lev5UtilityScript.Get_Translation_Value("Tutorial_Step2");

                    break;
                case 2:
                    Slide1Text.text = Lev5UtilityScript.Get_Translation_Value("Tutorial_Step3");

                    #region Scroll Right when press Right button
                    // Each move from steps 2 to 5 shifts the slides one ScrollDelta left; from
                    // step 3 to step 4 the target goes from -10 to -20.
                    CurrentPosition -= ScrollDelta;
                    iTween.MoveTo(SlideScroller.gameObject, iTween.Hash("x", CurrentPosition,
                        "time", 1.5f, "EaseType", "spring"));
                    #endregion Scroll Right when press Right button

                    break;
                case 3:
                    Slide1Text.text = Lev5UtilityScript.Get_Translation_Value("Tutorial_Step4");

                    #region Scroll Right when press Right button
                    CurrentPosition -= ScrollDelta;
                    iTween.MoveTo(SlideScroller.gameObject, iTween.Hash("x", CurrentPosition,
                        "time", 1.5f, "EaseType", "spring"));
                    #endregion Scroll Right when press Right button

                    break;
                case 4:
                    Slide1Text.text = Lev5UtilityScript.Get_Translation_Value("Tutorial_Step5");

                    #region Scroll Right when press Right button
                    CurrentPosition -= ScrollDelta;
                    iTween.MoveTo(SlideScroller.gameObject, iTween.Hash("x", CurrentPosition,
                        "time", 1.5f, "EaseType", "spring"));
                    #endregion Scroll Right when press Right button

                    break;
                case 5:
                    #region Change Arrow Navigation
                    // Step 6 swaps to the power-up panel while still scrolling one more slide.
                    SlidePanel.SetActive(false);
                    SlidePowerUpPanel.SetActive(true);

                    CurrentPosition -= ScrollDelta;
                    iTween.MoveTo(SlideScroller.gameObject, iTween.Hash("x", CurrentPosition,
                        "time", 1.5f, "EaseType", "spring"));
                    #endregion Change Arrow Navigation

                    // Players who opened the tutorial from Options see a label for going back
                    // instead of "Start".
                    if (PlayerPrefs.GetString("ComeFrom") == "Options")
                    {
                        UINextButtonText.text = Lev5UtilityScript.Get_Translation_Value("BackFromTutorial");
                    }
                    else 
                    {
                        UINextButtonText.text = Lev5UtilityScript.Get_Translation_Value("Start");
                    }

                    break;
                case 6:
                    // The final press either returns synchronously to Options or loads the endless
                    // level behind the loading panel.
                    if (PlayerPrefs.GetString("ComeFrom") == "Options")
                    {
                        Application.LoadLevel("Options");
                    }
                    else 
                    {
                        StartCoroutine(LoadLevelAsync("EndlessLevel"));
                    }
                    break;
            }
        }
        #endregion Other Level

        // The counter also rises on the final press, but the scene is already changing by then.
        CurrentItem++;
    }
    #endregion Next Button

    IEnumerator LoadLevelAsync(string LevelName)
    {
        LoadingPanelUI.SetActive(true);
        AsyncOperation async = Application.LoadLevelAsync(LevelName);
        while (!async.isDone)
        {
            // Progress stops at 0.9 until the scene activates, so it is scaled to reach 100%; 0.72
            // shows "80%".
            LoadingProgressUI.text = (async.progress / 0.9f * 100f).ToString("N0") + "%";
            yield return null;
        }
    }
}
