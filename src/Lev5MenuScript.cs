/*
 * Button handlers for the game and menu screens. Each Google Play action checks authentication the
 * same way: act if signed in, do nothing while signing in, otherwise show the sign-in panel on the
 * Lev5Manager found on the main camera. Scene changes go through
 * Lev5UtilityScript.LoadLevelAfterAnimation. Other screens share state with this script through
 * PlayerPrefs keys: GameType picks the leaderboard, ComeFrom picks the back target, and
 * RecordScore fills the share text. Update sends the Escape key to the main menu on most scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Lev5MenuScript : MonoBehaviour
{

    public GameObject LoadingPanelUI;
    public Text LoadingProgressUI;
    public GameObject PauseButtonUI;
    /// <summary>
    /// This only tracks this script's own toggle. It starts false, so the first press pauses.
    /// </summary>
    private bool PauseStatus;

    private const string GOOGLE_PLAY_LEADERBOARD_ARCADE = "YOUR_ARCADE_LEADERBOARD_ID";
    private const string GOOGLE_PLAY_LEADERBOARD_TIMEATTACK = "YOUR_TIMEATTACK_LEADERBOARD_ID";

    private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
    private const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";

    void Start() {
    }

	/// <summary>
	/// GameType is written by Lev5MenuButtonScript and defaults to "Arcade". Any other value shows
	/// no leaderboard even when signed in.
	/// </summary>
	public void ShowLeaderboard()
    {
        string GameType = PlayerPrefs.GetString("GameType", "Arcade");
		if (Lev5GPlayManager.Instance.Authenticated)
        {
            if (GameType == "Arcade")
            {
				Lev5GPlayManager.Instance.ShowLeaderboardUI(GOOGLE_PLAY_LEADERBOARD_ARCADE);
            }
            else if (GameType == "TimeAttack")
            {
				Lev5GPlayManager.Instance.ShowLeaderboardUI(GOOGLE_PLAY_LEADERBOARD_TIMEATTACK);
            }
        }
		else if (Lev5GPlayManager.Instance.Authenticating)
		{
			// NON FARE NULLA
		}
		else
        {
            // The Lev5Manager is looked up again on the main camera each time instead of being
            // cached.
            Camera.main.GetComponent<Lev5Manager>().GooglePlayPanelUI.SetActive(true);
      }
    }

    public void ChallengeFriend()
    {
		if (Lev5GPlayManager.Instance.Authenticated)
		{
			Lev5UtilityScript.GooglePlay_StartMatch();
		}
		else if (Lev5GPlayManager.Instance.Authenticating)
		{
			// NON FARE NULLA
		}
		else
		{
			Camera.main.GetComponent<Lev5Manager>().GooglePlayPanelUI.SetActive(true);
		}
    }
    public void ClosePopupGooglePlay()
    {
        Camera.main.GetComponent<Lev5Manager>().GooglePlayPanelUI.SetActive(false);
    }
	public void SignInGooglePlay()
	{
        // The panel closes first, so the status check runs without the popup in front.
        this.ClosePopupGooglePlay();
		Lev5UtilityScript.GooglePlay_CheckStatus();
	}
	public void AcceptFromInbox_GooglePlay()
	{
		Lev5UtilityScript.GooglePlay_AcceptFromInbox();
	}

    public void PlayAgain_Click()
    {
        // Reloads the scene that is currently open.
        StartCoroutine(Lev5UtilityScript.LoadLevelAfterAnimation(Application.loadedLevelName));
    }

    public void ShareOn_FaceBook_Click()
    {
        Debug.Log("ShareOn_FaceBook_Click");
        Lev5UtilityScript.GoogleAnalytics_AddEvent("Sharing", "FaceBook");

        // The record is inserted into the translated FB_Description format string. For example,
        // 12345 becomes "12,345", using the current culture's group separator.
        int score = PlayerPrefs.GetInt("RecordScore", 0);

        this.ShareToFacebook("http://www.gamestudio.example/game/playstore/",
            Lev5UtilityScript.Get_Translation_Value("FB_GotRecord"),
            Lev5UtilityScript.Get_Translation_Value("FB_NewRecord"),
            string.Format(Lev5UtilityScript.Get_Translation_Value("FB_Description"), score.ToString("N0") ),
            "http://www.gamestudio.example/game/images/icon_512.png",
            "http://www.facebook.com");
    }

    /// <summary>
    /// Each value is URL-escaped so that spaces or "&amp;" in translated text cannot split the
    /// query string. display is sent empty.
    /// </summary>
    private void ShareToFacebook(string linkParameter, string nameParameter, string captionParameter, string descriptionParameter, string pictureParameter, string redirectParameter)
    {
        string url = FACEBOOK_URL + "?app_id=" + FACEBOOK_APP_ID +
            "&link=" + WWW.EscapeURL(linkParameter) +
            "&name=" + WWW.EscapeURL(nameParameter) +
            "&caption=" + WWW.EscapeURL(captionParameter) +
            "&description=" + WWW.EscapeURL(descriptionParameter) +
            "&picture=" + WWW.EscapeURL(pictureParameter) +
            "&redirect_uri=" + WWW.EscapeURL(redirectParameter) +
            "&display=";

        Application.OpenURL(url);
    }

    public void Play()
    {
        StartCoroutine(Lev5UtilityScript.LoadLevelAfterAnimation("PlayerSelection"));
    }

    public void Credits()
    {
        StartCoroutine(Lev5UtilityScript.LoadLevelAfterAnimation("Credits"));
    }

    public void Achievements()
    {
        StartCoroutine(Lev5UtilityScript.LoadLevelAfterAnimation("Achievements"));
    }

    public void ResetStats()
    {
        // This erases every saved key, including audio, music, language, GameType, ComeFrom and
        // both modes' records.
        PlayerPrefs.DeleteAll();
    }

    public void BackToHome()
    {
        StartCoroutine(Lev5UtilityScript.LoadLevelAfterAnimation("MainMenu"));
    }

    /// <summary>
    /// This method will send the user to the main menu if the scene did not came from the options page otherwise
    /// it'll send the user back to the page that we came from
    /// </summary>
    public void BackToOptions()
    {
        // Lev5OptionScript.Start_Tutorial sets ComeFrom to "Options". If the key is missing, the
        // result is an empty string and the player goes to MainMenu.
        string ComeFrom = PlayerPrefs.GetString("ComeFrom");
        if (ComeFrom == "Options") StartCoroutine(Lev5UtilityScript.LoadLevelAfterAnimation("Options"));
        else
            StartCoroutine(Lev5UtilityScript.LoadLevelAfterAnimation("MainMenu"));
    }

    /// <summary>
    /// This method will send the user to options
    /// </summary>
    public void BackToOptions_Forced()
    {
        StartCoroutine(Lev5UtilityScript.LoadLevelAfterAnimation("Options"));
    }

    /// <summary>
    /// Quit the app
    /// </summary>
    public void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Pause the game if on game screen, change the image to play
    /// If on Game Pass, resume the game, change the image to pause
    /// </summary>
    public void PauseGame()
    {
        // The sprite shows what the next press will do: the play icon while paused, the pause icon
        // while running.
        if (PauseStatus)
        {
            PauseButtonUI.GetComponent<Image>().sprite = Resources.Load<Sprite>("Themes/Cartoon/ico_pause");
            Camera.main.GetComponent<Lev5Manager>().UnPauseGame();
        }
        else
        {
            PauseButtonUI.GetComponent<Image>().sprite = Resources.Load<Sprite>("Themes/Cartoon/ico_play");
            Camera.main.GetComponent<Lev5Manager>().PauseGame();
        }

        PauseStatus = !PauseStatus;
    }

    /// <summary>
    /// Enable/Disable the Audio depending how it's set before (Triggered by a button)
    /// </summary>
    public void DisableAudio()
    {
        Camera.main.GetComponent<Lev5Manager>().EnableDisable_Audio();
    }

    /// <summary>
    /// Enable/Disable the Music depending how it's set before (Triggered by a button)
    /// </summary>
    public void DisableMusic()
    {
        Camera.main.GetComponent<Lev5Manager>().EnableDisable_Music();
    }

    /// <summary>
    /// Hide the PowerUp Notification (Triggered by a button)
    /// </summary>
    public void HidePowerUpNotification()
    {
        Camera.main.GetComponent<Lev5Manager>().HidePowerUpNotification();
    }

    IEnumerator LoadLevelAsync(string LevelName)
    {
        // The loading panel is shown before loading starts and stays up until the new scene
        // replaces this one.
        this.LoadingPanelUI.SetActive(true);

        AsyncOperation async = Application.LoadLevelAsync(LevelName);
        while (!async.isDone)
        {
            // Rescaled because Unity reports progress only up to 0.9. For example, 0.9 gives
            // "100%".
            LoadingProgressUI.text = ((async.progress / 0.9f) * 100f).ToString("N0") + "%";
            yield return null;
        }
    }

    void Update()
    {
        // uscita usando il tasto dedicato
        if (Application.loadedLevelName != "MainMenu" && Application.loadedLevelName != "EndlessLevel")
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.LoadLevel("MainMenu");
            }
        }
    }
}
