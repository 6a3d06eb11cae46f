/*
 * Options screen. Start reads the audio and music flags and the language from PlayerPrefs, fills
 * every label with a translation, and shows games played and the record for both arcade and time
 * attack. The toggle methods flip an in-memory flag, update its label, and save it back.
 * Change_Language saves the other language and calls Start again, so every label is rebuilt.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Lev5OptionScript : MonoBehaviour
{
    public Text AudioTextUI, MusicTextUI, LanguageTextUI;
    public Text TutorialTextUI, RateUsTextUI, CreditsTextUI;
    public Text LanguageSubtitleTextUI;
    public Text TotalGamesTextUI, RecordTextUI;
    public Text TotalGames_ValueTextUI, Record_ValueTextUI;
    public Text TotalGamesTextTAUI, RecordTextTAUI;
    public Text TotalGames_ValueTextTAUI, Record_ValueTextTAUI;
    public Text ShareFacebookTextUI;
    public Text SceneName;
    public Text StatsLabel, StatsLabelArcade,StatsLabelTA;

    /// <summary>
    /// 1 means on and any other value means off. Both default to 1 when the key has never been
    /// saved.
    /// </summary>
    private int isAudioEnabled = 1;
    private int isMusicEnabled = 1;
    private string savedLanguage;

    void Start()
    {
        isAudioEnabled = PlayerPrefs.GetInt("Audio", 1);
        isMusicEnabled = PlayerPrefs.GetInt("Music", 1);
        Check_Audio_Music();

        savedLanguage = Lev5UtilityScript.Get_Current_Language();

        // mi serve per mostrare il nome della lingua corrente
        string LanguageExtended = null;
        // Any language code other than "it" is shown as English.
        if (savedLanguage == "it")
        {
            LanguageExtended = Lev5UtilityScript.Get_Translation_Value("Language_Italian");
        }
        else
        {
            LanguageExtended = Lev5UtilityScript.Get_Translation_Value("Language_English");
        }
        LanguageTextUI.text = string.Format("{0}: {1}", Lev5UtilityScript.Get_Translation_Value("Language"), LanguageExtended);

        LanguageSubtitleTextUI.text = Lev5UtilityScript.Get_Translation_Value("ClickToChange");

        TotalGamesTextUI.text = Lev5UtilityScript.Get_Translation_Value("TotalGames");
        TotalGamesTextTAUI.text = Lev5UtilityScript.Get_Translation_Value("TotalGames");
        RecordTextUI.text = Lev5UtilityScript.Get_Translation_Value("YourRecord");
        RecordTextTAUI.text = Lev5UtilityScript.Get_Translation_Value("YourRecord");

        TutorialTextUI.text = Lev5UtilityScript.Get_Translation_Value("Tutorial");
        RateUsTextUI.text = Lev5UtilityScript.Get_Translation_Value("RateUs");
        CreditsTextUI.text = Lev5UtilityScript.Get_Translation_Value("Credits");

        SceneName.text = Lev5UtilityScript.Get_Translation_Value("Option");

        this.StatsLabel.text = Lev5UtilityScript.Get_Translation_Value("Stats");
        this.StatsLabelArcade.text = Lev5UtilityScript.Get_Translation_Value("StatsArcade");
        this.StatsLabelTA.text = Lev5UtilityScript.Get_Translation_Value("StatsTimeAttack");
        this.ShareFacebookTextUI.text = Lev5UtilityScript.Get_Translation_Value("ShareFB");

        // Arcade values come from RecordScore and TotalGames, shown with group separators.
        int score = PlayerPrefs.GetInt("RecordScore", 0);
        int no_games = PlayerPrefs.GetInt("TotalGames", 0);
        TotalGames_ValueTextUI.text = no_games.ToString("N0");
        Record_ValueTextUI.text = score.ToString("N0");

        score = PlayerPrefs.GetInt("RecordScore_TimeAttack", 0);
        no_games = PlayerPrefs.GetInt("TotalGames_TimeAttack", 0);
        // The time-attack record is stored in milliseconds. For example, 65000 becomes 1 minute 5
        // seconds before FormatTime formats it.
        TimeSpan recordTime = TimeSpan.FromMilliseconds(score);
        TotalGames_ValueTextTAUI.text = no_games.ToString("N0");
        Record_ValueTextTAUI.text = Lev5UtilityScript.FormatTime(recordTime);
    }

    /// <summary> 
    /// We check if the audio and music is enabled (displayed by a value 1) and show the text
    /// to disable it, otherwise the text to enable it
    /// </summary>
    private void Check_Audio_Music()
    {
        if (isAudioEnabled == 1)
           AudioTextUI.text = Lev5UtilityScript.Get_Translation_Value("DisableAudio");
        else
            AudioTextUI.text = Lev5UtilityScript.Get_Translation_Value("EnableAudio");

        if (isMusicEnabled == 1)
            MusicTextUI.text = Lev5UtilityScript.Get_Translation_Value("DisableMusic");
        else
            MusicTextUI.text = Lev5UtilityScript.Get_Translation_Value("EnableMusic");
    }

    /// <summary>
    /// The label always offers the opposite of the current state: "EnableAudio" while audio is off.
    /// </summary>
    public void EnableDisable_Audio()
    {
        if (isAudioEnabled == 1)
        {
            isAudioEnabled = 0;
            AudioTextUI.text = Lev5UtilityScript.Get_Translation_Value("EnableAudio");
        }
        else
        {
            isAudioEnabled = 1;
            AudioTextUI.text = Lev5UtilityScript.Get_Translation_Value("DisableAudio");
        }
        PlayerPrefs.SetInt("Audio", isAudioEnabled);
    }

    public void EnableDisable_Music()
    {
        if (isMusicEnabled == 1)
        {
            isMusicEnabled = 0;
            MusicTextUI.text = Lev5UtilityScript.Get_Translation_Value("EnableMusic");
        }
        else
        {
            isMusicEnabled = 1;
            MusicTextUI.text = Lev5UtilityScript.Get_Translation_Value("DisableMusic");
        }
        PlayerPrefs.SetInt("Music", isMusicEnabled);
    }

    public void Change_Language()
    {
        // The setting switches between only two languages. Any value other than "it", including
        // null, becomes "it".
        if (savedLanguage == "it")
            savedLanguage = "en";
        else
            savedLanguage = "it";

        PlayerPrefs.SetString("Language", savedLanguage);
        // Start is run again so every translated label, and the audio and music flags, are rebuilt
        // for the new language.
        Start();
    }

    public void Start_Tutorial()
    {
        // Lev5MenuScript.BackToOptions reads this key so the tutorial returns here instead of to
        // MainMenu.
        PlayerPrefs.SetString("ComeFrom", "Options");
        SceneManager.LoadScene("Tutorial");
    }

    public void Start_Credits()
    {
        StartCoroutine(Lev5UtilityScript.LoadLevelAfterAnimation("Credits"));
    }

    public void RateUs()
    {
        // The market: scheme with the app's bundle identifier opens this app's store page on
        // Android.
        Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
    }

}
