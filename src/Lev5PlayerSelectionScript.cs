/*
 * Runs a character picker in which the children of PlayerScroller sit in a row ScrollDelta apart.
 * The left and right buttons tween the row by one step and move CurrentItem, the 1-based index of
 * the highlighted child. Start counts the active children into MaxPlayers and jumps the row to the
 * character saved under "PlayerCharacter". In Update, a click on the highlighted child's collider
 * saves that choice, plays its clip and starts its "ShowAnimation" trigger. AnimationEnd then
 * loads either the first-play tutorial or, asynchronously behind a progress panel, the endless
 * level.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Lev5PlayerSelectionScript : MonoBehaviour
{
    #region Public Variables
    public GameObject PlayerScroller;
    public Text PlayerNameTextUI;
    public Text BottomText;
    public Button BtnLeft;
    public Button BtnRight;
    public GameObject LoadingPanelUI;
    public Text LoadingProgressUI;
    #endregion Public Variables

    #region Private Variables
    /// <summary>
    /// Distance in world units between neighbouring items; item n is centred when the row's x is
    /// -(ScrollDelta*(n-1)), so item 3 sits at -8.
    /// </summary>
    private const float ScrollDelta = 4f;
    /// <summary>
    /// Counted in Start from active children only, and used as the upper bound for right scrolling
    /// and the right button.
    /// </summary>
    private int MaxPlayers;
    /// <summary>
    /// Matched against the number at the end of each child's "ChoosePlayerN" name.
    /// </summary>
    private int CurrentItem = 1;
    /// <summary>
    /// Target x of the last tween, kept apart from the transform so repeated presses add whole
    /// steps to the destination instead of to a mid-tween position.
    /// </summary>
    private float CurrentPosition;
    private float fingerStartTime = 0.0f;
    private Vector2 fingerStartPos = Vector2.zero;
    private bool isSwipe = false;
    private float minSwipeDist = 50f;
    private float maxSwipeTime = 0.5f;
    private AudioSource audioSrc;
    #endregion Private Variables

    void Awake()
    {
        if (PlayerScroller != null)
        {
            // Update plays the selection clip through this source, so the AudioSource must be on
            // the same object as this script.
            audioSrc = GetComponent<AudioSource>();
            // Prepares the scroller for the iTween.MoveTo calls made by Scroll_Left and
            // Scroll_Right.
            iTween.Init(PlayerScroller.gameObject);
        }
    }

    // Initialization
    void Start()
    {
        if (PlayerNameTextUI != null)
        {
            // The label stays hidden until EnableCurrentItem finds the centred child and fills in
            // its name.
            PlayerNameTextUI.gameObject.SetActive(false);
        }

        if (PlayerScroller != null)
        {
            Lev5UtilityScript.GoogleAnalytics_LogScreen(Application.loadedLevelName);

            #region Count the ScrollItem
            // Inactive children are left out of MaxPlayers, though EnableCurrentItem still walks
            // and parses every child.
            foreach (Transform child in PlayerScroller.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    MaxPlayers++;
                }
            }
            #endregion Count the ScrollItem

            #region Set the selected player
            // Strips the saved "Cartoon_PlayerN" value down to its number; the default gives "1".
            string playerName = PlayerPrefs.GetString("PlayerCharacter", "Cartoon_Player1");
            playerName = playerName.Replace("Cartoon_Player", string.Empty);

            if (playerName != "Cartoon_Player1")
            {
                // Jumps straight to the saved item without tweening; for "Cartoon_Player4" x
                // becomes -(4*(4-1)) = -12 and CurrentItem becomes 4. A suffix that isn't a number
                // makes float.Parse throw.
                PlayerScroller.transform.position =
                    new Vector3(-(ScrollDelta * (float.Parse(playerName) - 1f)),
                    PlayerScroller.transform.position.y, PlayerScroller.transform.position.z);
                CurrentItem = int.Parse(playerName);
                CurrentPosition = -(ScrollDelta * (float.Parse(playerName) - 1f));
                // Applies the highlight, the name label and the button visibility for the restored
                // item.
                EnableCurrentItem();
            }
            #endregion Set the selected player
        }
    }

    #region Update listening all tab event
    void Update()
    {
        if (PlayerScroller != null)
        {
            #region Touch Checking
            // Escape, which is also the Android back key in Unity, returns to MainMenu.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.LoadLevel("MainMenu");
            }

            if (Input.GetMouseButtonDown(0))
            {
                // Casting Ray in 2D
                Vector2 MousePos2D = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Returns the 2D collider at the clicked world point, or null when nothing is
                // there.
                Collider2D hitCollider = Physics2D.OverlapPoint(MousePos2D);
                int PlayerNumber = 0;

                if (hitCollider)
                {
                    // The hit collider's name must end in a number after "ChoosePlayer"; any other
                    // collider name makes int.Parse throw.
                    PlayerNumber = int.Parse(hitCollider.name.Replace("ChoosePlayer", string.Empty));
                    // Only the centred item reacts to a click; a tap on a greyed neighbour does
                    // nothing.
                    if (PlayerNumber == CurrentItem)
                    {
                        Lev5UtilityScript.GoogleAnalytics_AddEvent("Player", "Choose: " + PlayerNumber);

                        // An "Audio" value of 1, which is also the default, means sound is on.
                        int currentAudio = PlayerPrefs.GetInt("Audio", 1);

                        #region Play Audio Clip when player clicking
                        if (currentAudio == 1)
                        {
                            AudioClip TempAudioClip;
                            // The clip path carries the item number, such as
                            // ".../Choose_Cartoon_Player2"; when no clip is found the load yields
                            // null and nothing plays.
                            TempAudioClip = Resources.Load("Themes/Cartoon/Audio/Choose_Cartoon_Player" + PlayerNumber)
                                as AudioClip;

                            if (TempAudioClip != null)
                            {
                                audioSrc.PlayOneShot(TempAudioClip);
                            }
                        }
                        #endregion Play Audio Clip when player clicking


                        #region Save Player Selection
                        // Saved in the same "Cartoon_PlayerN" form that Start parses on the next
                        // visit.
                        PlayerPrefs.SetString("PlayerCharacter", "Cartoon_Player" + PlayerNumber);
                        #endregion Save Player Selection

                        // The child must carry an Animator with a "ShowAnimation" trigger; no
                        // scene is loaded from here.
                        hitCollider.GetComponent<Animator>().SetTrigger("ShowAnimation");
                    }
                }
            }
            #endregion Touch Checking
        }
    }
    #endregion Update listening all tab event

    #region Load level after animation ended
    public void AnimationEnd()
    {
        // Overwritten in both branches below.
        string Level = "newSceneName";
        string gameType = PlayerPrefs.GetString("GameType", "Arcade");
        string timeAttack = string.Empty;

        // The suffix selects a separate first-play flag and tutorial scene, so "TimeAttack" reads
        // "FirstPlay_TimeAttack" and loads "Tutorial_TimeAttack".
        if (gameType == "TimeAttack")
        {
            timeAttack = "_TimeAttack";
        }

        // A flag of 0, which is also the default, sends the player to the tutorial; this method
        // only reads the flag.
        if (PlayerPrefs.GetInt("FirstPlay" + timeAttack, 0) == 0)
        {
            // With "Game" rather than "Options", the tutorial's last Next loads EndlessLevel and
            // its BackToHome goes to MainMenu.
            PlayerPrefs.SetString("ComeFrom", "Game");

            Level = "Tutorial" + timeAttack;
            // Loaded synchronously, so the loading panel is not shown on this path.
            Application.LoadLevel(Level);
        }
        else
        {
            Level = "EndlessLevel";
            StartCoroutine(LoadLevelAsync(Level));
        }
    }

    IEnumerator LoadLevelAsync(string LevelName)
    {
        LoadingPanelUI.SetActive(true);
        AsyncOperation async = Application.LoadLevelAsync(LevelName);
        while (!async.isDone)
        {
            // Unity's load progress stops at 0.9 until the scene activates, so dividing by 0.9
            // scales it to 100%; a progress of 0.45 shows "50%".
            LoadingProgressUI.text = (async.progress / 0.9f * 100f).ToString("N0") + "%";
            yield return null;
        }
    }
    #endregion Load level after animation ended

    #region Enable Current Item
    // Enable current item
    private void EnableCurrentItem()
    {
        // Hidden first, so the label is shown only when some child's number equals CurrentItem.
        PlayerNameTextUI.gameObject.SetActive(false);
        int PlayerNumber;
        string PlayerName = string.Empty;

        foreach (Transform child in PlayerScroller.transform)
        {
            // Every child, active or not, must be named "ChoosePlayerN" for this parse to succeed.
            PlayerNumber = int.Parse(child.name.Replace("ChoosePlayer", string.Empty));

            if (PlayerNumber == CurrentItem)
            {
                // The centred item keeps its sprite colours, and every other item is tinted grey
                // at 169.
                child.GetComponent<SpriteRenderer>().color = Color.white;

                #region Show Player Name
                if (PlayerNameTextUI != null)
                {
                    // Only numbers 1 to 12 have names; any other number leaves the label empty but
                    // still shows it.
                    switch (PlayerNumber)
                    {
                        case 1: PlayerName = "Damon"; break;
                        case 2: PlayerName = "Steve"; break;
                        case 3: PlayerName = "Cathy"; break;
                        case 4: PlayerName = "Michael"; break;
                        case 5: PlayerName = "Walter"; break;
                        case 6: PlayerName = "Oscar"; break;
                        case 7: PlayerName = "Charlie"; break;
                        case 8: PlayerName = "Eddy"; break;
                        case 9: PlayerName = "Fred"; break;
                        case 10: PlayerName = "Johnny"; break;
                        case 11: PlayerName = "Junior"; break;
                        case 12: PlayerName = "Pietroski"; break;
                    }

                    PlayerNameTextUI.text = PlayerName;
                    PlayerNameTextUI.gameObject.SetActive(true);
                }
                #endregion Show Player Name
            }
            else
            {
                child.GetComponent<SpriteRenderer>().color =
                    Lev5UtilityScript.ConvertColor(169f, 169f, 169f, 255f);
            }
        }

        // The arrows are hidden at the ends; with 12 players, item 1 hides the left button and
        // item 12 hides the right one.
        BtnLeft.gameObject.SetActive(CurrentItem > 1);
        BtnRight.gameObject.SetActive(CurrentItem < MaxPlayers);
    }
    #endregion Enable Current Item

    #region Scroll Left and Right Button Event
    // Scroll When Touch Right Button
    public void Scroll_Right()
    {
        if (CurrentItem < MaxPlayers)
        {
            // Stepping to the next item moves the whole row left, so the target x drops by one
            // step.
            CurrentPosition -= ScrollDelta;
            iTween.MoveTo(PlayerScroller.gameObject, iTween.Hash("x", CurrentPosition,
        "time", 1.5f, "EaseType", "spring"));
            CurrentItem++;
            EnableCurrentItem();
        }
    }

    // Scroll When Touch Left Button
    public void Scroll_Left()
    {
        if (CurrentItem > 1)
        {
            // Stepping back moves the row right by one step, so the target x rises.
            CurrentPosition += ScrollDelta;
            iTween.MoveTo(PlayerScroller.gameObject, iTween.Hash("x", CurrentPosition,
        "time", 1.5f, "EaseType", "spring"));
            CurrentItem--;
            EnableCurrentItem();
        }
    }
    #endregion Scroll Left and Right Button Event

    #region Back To Home Button Event
    // Back when press Back button
    public void BackToHome()
    {
        Application.LoadLevel("MainMenu");
    }

    #endregion Back To Home Button Event
}
