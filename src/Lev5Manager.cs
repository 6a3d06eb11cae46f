/*
 * Runs one round of a split-screen game in which each screen half has its own player, its own
 * scrolling speed and its own stream of pooled branches and power-ups. Awake reads saved settings
 * and fills the object pools, and Start measures the view, loads sounds and starts the first spawn
 * on each half. From then on, Update spawns the next object on a half once that half's last object
 * has risen far enough above the bottom edge, and it also handles input and the two resume
 * countdowns. Score in Arcade, or elapsed time in TimeAttack, raises both speeds through
 * UpdateBaseSpeed, and Arcade scores unlock further power-ups. Timed power-ups are kept in six
 * lists so that a pause or a notification can stamp how long each effect has run and the countdown
 * can restart it with the remaining time. The flags bGameOver, PowerUpNotificationShow and
 * bGamePaused together gate spawning, touch input, timing and every restore coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Diagnostics;
using System.Linq;
using Random = UnityEngine.Random;

public class Lev5Manager : MonoBehaviour
{
    /// <summary>
    /// Added to one half's base speed by the shuttle power-up. PowerUp_RestoreSpeed subtracts the
    /// same value later. The clock constant is negative, so the same add-then-subtract code first
    /// slows the half and then gives the speed back: left at 2.0 drops to 1.5 under a clock and
    /// returns to 2.0 afterwards.
    /// </summary>
    private const float ScrollingSpeed_Shuttle = 1f;
    private const float ScrollingSpeed_Clock = -0.5f;
    /// <summary>
    /// Used twice: Awake creates this many pooled branches of each prefab (20 RL and 20 RR), and in
    /// Arcade this many positive scoring events trigger one speed step.
    /// </summary>
    private const int ScoreGapLimit = 20;

    #region PUBLIC
    public GameObject PlayerLeft;
    public GameObject PlayerRight;
    public GameObject RecordLine;
    public Text CurrentScoreLabel;
    public GameObject CurrentScoreBackGroundPanel;
    public Text CurrentRecordLabel, BestLabel, ScoreLabel, ErrorLabel;
    public GameObject FogLeftItem, FogRightItem;
    public GameObject VerticalBarLeft, VerticalBarRight;
    public GameObject BackgroundLeft, BackgroundRight;

    // POWERUP
    public GameObject PowerUpNotification;
    /// <summary>
    /// Background image tinted green, orange or red by Show_PowerUp_Notification, depending on the
    /// power-up just unlocked.
    /// </summary>
    public GameObject PowerUpNotificationBackGround;
    public GameObject PowerUpNotificationImage;
    public GameObject PowerUpNotificationArrow;
    public Text PowerUpNotificationText;

    /// <summary>
    /// True from Show_PowerUp_Notification until CountDown reaches zero. While it is set, Update
    /// skips spawning, touch input and TimeAttack timing, and restore coroutines that end in that
    /// time leave their entries listed.
    /// </summary>
    private bool PowerUpNotificationShow = false;
    /// <summary>
    /// Name of the sprite shown in the latest notification, stored when the notification opens.
    /// </summary>
    private string PowerUpNotificationName;

    public Text CountDownLabel;
    public Text NewPointLabel_L1, NewPointLabel_L2, NewPointLabel_R1, NewPointLabel_R2;
    public Text NewRecordMessage;

    /// <summary>
    /// Lets the new-record sound and animation play at most once per round. UpdateScore and
    /// UpdateTime set it, and nothing in this class clears it.
    /// </summary>
    private bool NewRecordAlreadyDisplayed = false;

    private AudioClip gameoversound;
    private AudioClip switchsound_left;
    private AudioClip switchsound_right;
    private AudioClip shield_deactivated_sound;
    private AudioClip shield_activated_sound;
    private AudioClip shuttle_sound;
    private AudioClip pause_sound;
    private AudioClip fivepoint_sound;
    private AudioClip newrecord_sound;
    private AudioClip newpoint_sound;
    private AudioClip bolt_sound;
    private AudioClip achievement_sound;

    private AudioClip
        audio_clock,
        audio_nopoint,
        audio_player,
        audio_trafficlight;

    public GameObject ChallengeFriendButton;
    public Button NoAdsButton;

    public AudioSource BackgroundMusic;
    public Text PauseAudioTextUI;
    public Text PauseMusicTextUI;

    /// <summary>
    /// Start fills these from the camera's corners, so any value set in the Inspector is
    /// overwritten.
    /// </summary>
    public Vector3 TopRightCameraPos;
    public Vector3 TopLeftCameraPos;
    public Vector2 BottomLeftCameraPos;
    public Vector2 BottomRightCameraPos;

    public GameObject GameOverPanel;

    /// <summary>
    /// Read once, when the class is first used. Update chooses touch input for Android and iPhone
    /// and mouse input for the listed editor and web players. The Q, P and Space keys are read on
    /// every platform.
    /// </summary>
    public static RuntimePlatform platform = Application.platform;

    #endregion PUBLIC

    #region PRIVATE

    private AudioListener audioGeneral;

    /// <summary>
    /// Set only by GameOver. Together with PowerUpNotificationShow and bGamePaused it forms the
    /// gate tested before spawning, touch input, timer updates and power-up restores.
    /// </summary>
    private bool bGameOver;
    private bool bGamePaused;
    private AudioSource audioSrc;
    private int PlayerPoint;

    private float time;

    /// <summary>
    /// Toggled by each signs power-up. checkTouch mirrors the tap's x while it is set, so a tap on
    /// one half moves the other half's player. The keyboard path in MovePlayer ignores it.
    /// </summary>
    private bool InvertControls;

    private bool bUpdateBackgroundColor;
    /// <summary>
    /// Awake draws the left background from this list and removes that colour before drawing the
    /// right one. The list therefore needs at least two entries, and Remove takes out only the
    /// first matching entry.
    /// </summary>
    public List<Color> listBackgroundColors;
    private Color CurrentBackgroundColorLeft;
    private Color CurrentBackgroundColorRight;
    private Color NextBackgroundColorLeft;
    private Color NextBackgroundColorRight;

    public GameObject GooglePlayPanelUI;

    private bool IAP_NoAds;

    /// <summary>
    /// Current base speeds for each half. Each newly spawned object on a half receives this value,
    /// UpdateBaseSpeed raises both, and shuttle or clock changes only one.
    /// </summary>
    private float ScrollingSpeed_Left;
    private float ScrollingSpeed_Right;
    /// <summary>
    /// Counts positive Arcade scoring events since the last speed step. A +10 counts the same as a
    /// +1.
    /// </summary>
    private int ScoreGap;
    /// <summary>
    /// Counts spawned branches on both halves together; power-ups are not counted.
    /// ShowRecordLineIfNeeded compares it with the stored record.
    /// </summary>
    private int BranchNumber;
    /// <summary>
    /// When true for a half, GenerateRandomBranches skips the power-up roll on that half, so only
    /// branches appear there.
    /// </summary>
    private bool StopPowerUp_Left;
    private bool StopPowerUp_Right;

    /// <summary>
    /// 1 for on and 0 for off. They are loaded from and written back to the "Audio" and "Music"
    /// preferences.
    /// </summary>
    private int isAudioEnabled = 1;
    private int isMusicEnabled = 1;

    /// <summary>
    /// Cast to int and handed to the branch, power-up and record-line scripts. ScrollDown places
    /// new objects at y -6.5 and ScrollUp at 6.5. Every call made in this class passes ScrollDown.
    /// </summary>
    private enum Direction
    {
        ScrollDown,
        ScrollUp
    }

    /// <summary>
    /// Means either a screen half or a lane within a half, depending on where it is used.
    /// GenerateRandomBranches uses it in both senses at once.
    /// </summary>
    public enum ScreenSide
    {
        Left,
        Right
    }

    /// <summary>
    /// Lane last chosen by each player, flipped on every move: 1 is the right-hand lane of its half
    /// and 0 the left-hand lane. Left uses x -0.9 and -2.1, right uses x 2.1 and 0.9. Because both
    /// start at 1, each player's first move goes to the left-hand lane. PosMinusL and PosMinusR
    /// flip sign on every move, so the tilt tween alternates between +20 and -20 degrees.
    /// </summary>
    private int PlayerLeftPos = 1, PlayerRightPos = 1;
    private int Lives = 1;
    private int PosMinusL = 1, PosMinusR = 1;

    /// <summary>
    /// One entry per active traffic-light effect on each half. While a half's list is not empty,
    /// that half gets no new objects, and Arcade speed steps are held back.
    /// </summary>
    private List<Lev5PowerUp_RestartingInfo> listPowerUp_STOP_Left = new List<Lev5PowerUp_RestartingInfo>();
    private List<Lev5PowerUp_RestartingInfo> listPowerUp_STOP_Right = new List<Lev5PowerUp_RestartingInfo>();

    /// <summary>
    /// Timing entries for active clock and shuttle effects. They let a pause stamp the elapsed time
    /// and let the resume restart each effect with what remains.
    /// </summary>
    private List<Lev5PowerUp_RestartingInfo> listPowerUp_CLOCK_Left = new List<Lev5PowerUp_RestartingInfo>();
    private List<Lev5PowerUp_RestartingInfo> listPowerUp_CLOCK_Right = new List<Lev5PowerUp_RestartingInfo>();

    private List<Lev5PowerUp_RestartingInfo> listPowerUp_SHUTTLE_Left = new List<Lev5PowerUp_RestartingInfo>();
    private List<Lev5PowerUp_RestartingInfo> listPowerUp_SHUTTLE_Right = new List<Lev5PowerUp_RestartingInfo>();

    #region SCROLLING

    /// <summary>
    /// Awake overwrites these values with 1.5 for Arcade or 3 for TimeAttack, and Start copies them
    /// into the current speeds.
    /// </summary>
    private float Starting_ScrollingSpeed_Left = 1.5f;
    private float Starting_ScrollingSpeed_Right = 1.5f;

    /// <summary>
    /// Object pools. Awake adds 20 left-lane (RL) and 20 right-lane (RR) branches, and in Arcade
    /// only, 10 power-ups. IsFree marks an entry as available, GetFree… takes an entry and Disable…
    /// returns it.
    /// </summary>
    private List<Lev5BaseClass> listBranches = new List<Lev5BaseClass>();
    private List<Lev5BaseClass> listPowerUps = new List<Lev5BaseClass>();
    /// <summary>
    /// Distance in world units that a half's last object must rise above the view's bottom edge
    /// before the next object spawns. Update draws a new value between 0.3 and 1.4 after each
    /// spawn.
    /// </summary>
    private float NextBranchDistance_Left = 0.6f;
    private float NextBranchDistance_Right = 0.6f;
    private bool GenerateOneShot = true;

    #endregion SCROLLING

    #region Shuttle Powerup

    /// <summary>
    /// Sprites a spawned power-up may show. Its Count also serves as the unlock stage that
    /// ConfigurePowerUps tests.
    /// </summary>
    private List<Sprite> listPowerUpsAvailable = new List<Sprite>();

    #endregion Shuttle Powerup

    /// <summary>
    /// Seconds left on a resume countdown. CountDown and CountDownPause share it, and it is reset
    /// to 3 when either one finishes and by UnPauseGame.
    /// </summary>
    private float timeLeft = 3.0f;
    /// <summary>
    /// TimeAttack timers. GameTimer measures the run and GameTimerGap the time since the last
    /// 4-second speed step. PauseGame stops both, and UnPauseGameAfterCountDown starts them again.
    /// </summary>
    private Stopwatch GameTimer = new Stopwatch();
    private Stopwatch GameTimerGap = new Stopwatch();

    private Color PowerUp_GreenColor;
    private Color PowerUp_OrangeColor;
    private Color PowerUp_RedColor;

    private string savedLanguage;

    #endregion PRIVATE

    #region Arcade & TA

    public enum enumGameType
    {
        Arcade,
        Timeattack
    }

    /// <summary>
    /// Arcade score and record are in points. TimeAttack time and time record are in milliseconds.
    /// </summary>
    private int CurrentScore;
    private int CurrentTime;
    private int CurrentRecord;
    private int CurrentTimeRecord;
    private int CurrentTimeGap;

    Animator animL1, animL2, animR1, animR2, animNewRecord;
    /// <summary>
    /// Most recently spawned object on each half, whether a branch or a power-up. Update measures
    /// the spawn gap from it. They are null until the first spawn, which is why Start triggers one
    /// spawn per half itself.
    /// </summary>
    private GameObject LastBranch_Left;
    private GameObject LastBranch_Right;

    private Lev5PlayerScript PlayerLeftScript;
    private Lev5PlayerScript PlayerRightScript;

    /// <summary>
    /// Filled by ConfigurePowerUps and searched by GetPowerUpSprite_ByName.
    /// </summary>
    private Sprite[] spritesPowerUps;
    private int BranchCounter;
    /// <summary>
    /// bCountDown makes Update call CountDown each frame after a notification is dismissed.
    /// bCountDownPause does the same for CountDownPause after UnPauseGame.
    /// </summary>
    private bool bCountDown;
    private bool bCountDownPause;

    private enumGameType GameType;
    /// <summary>
    /// Either "_TimeAttack" or empty. It is appended to preference keys and event names so that
    /// each mode keeps its own counters and record.
    /// </summary>
    private string gameTypeAppend;

    #endregion Arcade & TA

    /// <summary>
    /// Runs before Start. It fixes the view, reads the purchase, mode, character and audio
    /// settings, colours the backgrounds and creates every pooled object inactive.
    /// </summary>
    private void Awake()
    {
        // Fixing the aspect ratio means the world-space corners read in Start, and therefore the
        // bar positions and the bottom edge used for spawning, follow from 0.6 rather than from
        // the device screen.
        Camera.main.aspect = 0.6f;

        string savedIAPNoAds = PlayerPrefs.GetString("NOADS", "false");
        // Any stored value other than exactly "false" counts as purchased.
        IAP_NoAds = savedIAPNoAds == "false" ? false : true;
        NoAdsButton.gameObject.SetActive(!IAP_NoAds);
        UnityEngine.Debug.Log("NOADS: " + IAP_NoAds);

        // Any value other than "TimeAttack", including a missing key, selects Arcade.
        string gametype = PlayerPrefs.GetString("GameType", "Arcade");

        UnityEngine.Debug.Log("gametype: " + gametype);
        switch (gametype)
        {
            case "TimeAttack":
                // A stored seed of 0 means there is no seed, and the current clock ticks cast to
                // int are used instead. Seeding makes a given seed reproduce the same random
                // lanes, gaps and obstacles in TimeAttack.
                int seed = PlayerPrefs.GetInt("RadomSeed", 0);
                if (seed == 0)
                {
                    var dt = DateTime.Now;
                    seed = (int)dt.Ticks;
                }
                UnityEngine.Random.seed = seed;
                UnityEngine.Debug.Log("RND SEED: " + seed);

                GameType = enumGameType.Timeattack;
                gameTypeAppend = "_TimeAttack";
                // TimeAttack starts at twice the Arcade speed, 3 against 1.5.
                Starting_ScrollingSpeed_Left = 3f;
                Starting_ScrollingSpeed_Right = 3f;
                ChallengeFriendButton.SetActive(true);
                break;

            default:
                gameTypeAppend = string.Empty;
                GameType = enumGameType.Arcade;
                Starting_ScrollingSpeed_Left = 1.5f;
                Starting_ScrollingSpeed_Right = 1.5f;
                ChallengeFriendButton.SetActive(false);
                break;
        }

        audioGeneral = Camera.main.GetComponent<AudioListener>();

        // Notification background colours. Show_PowerUp_Notification uses green by default and
        // switches to orange or red for some power-ups.
        PowerUp_GreenColor = Lev5UtilityScript.ConvertColor(124f, 201f, 124f, 255f);
        PowerUp_OrangeColor = Lev5UtilityScript.ConvertColor(253f, 191f, 128f, 255f);
        PowerUp_RedColor = Lev5UtilityScript.ConvertColor(238f, 68f, 68f, 255f);

        PlayerLeftScript = PlayerLeft.GetComponent<Lev5PlayerScript>();
        PlayerRightScript = PlayerRight.GetComponent<Lev5PlayerScript>();

        string savedPlayer = PlayerPrefs.GetString("PlayerCharacter", "Cartoon_Player1");

        // Both halves show the same saved character.
        PlayerLeftScript.SetCurrentPlayer(savedPlayer);
        PlayerRightScript.SetCurrentPlayer(savedPlayer);

        isAudioEnabled = PlayerPrefs.GetInt("Audio", 1);
        isMusicEnabled = PlayerPrefs.GetInt("Music", 1);

        // Disabling this AudioSource silences every effect that is later played through audioSrc
        // with PlayOneShot, because Start caches the same component.
        gameObject.GetComponent<AudioSource>().enabled = (isAudioEnabled == 1);

        Check_Audio_Music();

        // Backgrounds (no double colors)
        BackgroundLeft.GetComponent<SpriteRenderer>().color = listBackgroundColors[Random.Range(0, listBackgroundColors.Count)];
        // Removing the left colour before drawing the right one keeps the two halves different.
        // With fewer than two colours, the second draw indexes an empty list and throws.
        listBackgroundColors.Remove(BackgroundLeft.GetComponent<SpriteRenderer>().color);

        BackgroundRight.GetComponent<SpriteRenderer>().color = listBackgroundColors[Random.Range(0, listBackgroundColors.Count)];

        GameObject objBranch;

        // The prefab is deactivated before cloning so that each clone starts inactive, because
        // Instantiate copies the active state. Clones wait at (-6, 6, 10) until
        // GenerateRandomBranches moves them.
        objBranch = Resources.Load("Prefab/RLBranch") as GameObject;
        for (int i = 1; i <= ScoreGapLimit; i++)
        {
            objBranch.SetActive(false);
            GameObject _chBranch = Instantiate(objBranch, new Vector3(-6f, 6f, 10f), Quaternion.identity) as GameObject;
            _chBranch.gameObject.name = "RLBranch_" + i;

            // Pools are split by lane side, not by half: both halves take RL branches from these
            // 20 entries.
            listBranches.Add(new Lev5BaseClass { BranchControl = _chBranch, IsFree = true, BranchSide = ScreenSide.Left });
        }
        objBranch = Resources.Load("Prefab/RRBranch") as GameObject;
        for (int i = 1; i <= ScoreGapLimit; i++)
        {
            objBranch.SetActive(false);
            GameObject _chBranch = Instantiate(objBranch, new Vector3(-6f, 6f, 10f), Quaternion.identity) as GameObject;
            _chBranch.gameObject.name = "RRBranch_" + i;

            listBranches.Add(new Lev5BaseClass { BranchControl = _chBranch, IsFree = true, BranchSide = ScreenSide.Right });
        }

        // Power-ups are pooled only in Arcade, because GenerateRandomBranches never rolls them in
        // TimeAttack.
        if (GameType == enumGameType.Arcade)
        {
            objBranch = Resources.Load("Prefab/PowerUp") as GameObject;
            for (int i = 1; i <= 10; i++)
            {
                objBranch.SetActive(false);
                GameObject _chBranch = Instantiate(objBranch, new Vector3(-6f, 6f, 10f), Quaternion.identity) as GameObject;
                _chBranch.gameObject.name = "PowerUp_" + i;

                listPowerUps.Add(new Lev5BaseClass { BranchControl = _chBranch, IsFree = true });
            }
        }
    }

    /// <summary>
    /// Reports only whether the device has a network route. It does not tell whether any service
    /// answers.
    /// </summary>
    private bool IsNetworkUP()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    /// <summary>
    /// True when no purchase is recorded, that is, when interstitials are still requested and
    /// shown.
    /// </summary>
    private bool IsNoADS()
    {
        return !IAP_NoAds;
    }

    /// <summary>
    /// Per-run setup after Awake. It counts the game, requests an interstitial when online without
    /// the purchase, reads the view corners, hides panels, sets speeds and records, loads clips and
    /// starts the first spawn on each half.
    /// </summary>
    void Start()
    {
        PlayerPrefs.SetInt("FirstPlay" + gameTypeAppend, 1);
        Lev5UtilityScript.GoogleAnalytics_LogScreen(GameType.ToString());
        savedLanguage = Lev5UtilityScript.Get_Current_Language();
        Lev5UtilityScript.GoogleAnalytics_AddEvent("NewGame" + gameTypeAppend, savedLanguage.ToUpper());

        // Games are counted per mode because the key carries the mode suffix.
        int currentGames = PlayerPrefs.GetInt("TotalGames" + gameTypeAppend, 0);
        currentGames++;
        PlayerPrefs.SetInt("TotalGames" + gameTypeAppend, currentGames);

        if (IsNetworkUP() && IsNoADS())
        {
            switch (GameType)
            {
                case enumGameType.Arcade:
                    Lev5BannerScript.Request_Interstitial();
                    break;

                case enumGameType.Timeattack:
                    Lev5BannerScript.Request_Interstitial_TimeAttack();
                    break;
            }
        }
        // Corners at the near clip plane. Later code reads only the x of the two top corners and
        // the y of the bottom-left corner.
        TopRightCameraPos = Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, Camera.main.nearClipPlane));
        TopLeftCameraPos = Camera.main.ViewportToWorldPoint(new Vector3(0f, 1f, Camera.main.nearClipPlane));

        // Bottom Points in WorldCoordinates...
        BottomLeftCameraPos = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, Camera.main.nearClipPlane));
        BottomRightCameraPos = Camera.main.ViewportToWorldPoint(new Vector3(1f, 0f, Camera.main.nearClipPlane));

        // Puts the vertical bars at the view's left and right edges. GenerateRandomBranches reuses
        // their x as the outer branch position for lanes 1 and 4.
        Vector3 VBar = new Vector3(TopLeftCameraPos.x, 0f, 10f);
        VerticalBarLeft.transform.position = VBar;

        VBar = new Vector3(TopRightCameraPos.x, 0f, 10f);
        VerticalBarRight.transform.position = VBar;

        GameOverPanel.SetActive(false);
        PowerUpNotification.SetActive(false);
        CurrentScoreBackGroundPanel.SetActive(false);
        CountDownLabel.gameObject.SetActive(false);
        GooglePlayPanelUI.SetActive(false);

        BranchCounter = 1;

        ScrollingSpeed_Left = Starting_ScrollingSpeed_Left;
        ScrollingSpeed_Right = Starting_ScrollingSpeed_Right;

        switch (GameType)
        {
            case enumGameType.Arcade:
                CurrentRecord = PlayerPrefs.GetInt("RecordScore", 0);
                // This runs before audioSrc and the animators are fetched further down. With 0
                // points it plays no sound, and with a record of 0 or more it skips the new-record
                // branch, so those still-null fields are not touched. It also makes the first
                // ConfigurePowerUps call, which fills the unlocked list.
                UpdateScore(0, 0);
                break;

            case enumGameType.Timeattack:
                CurrentTimeRecord = PlayerPrefs.GetInt("RecordScore" + gameTypeAppend, 0);
                // Shows 0 for the time and the stored record before the stopwatches start on the
                // next lines.
                UpdateTime();
                GameTimer.Start();
                GameTimerGap.Start();
                break;
        }

        // Update runs timing and the Escape key only at timeScale 1, and Space toggles it to 0, so
        // every run starts at 1.
        UnityEngine.Time.timeScale = 1f;

        audioSrc = GetComponent<AudioSource>();
        gameoversound = Resources.Load("Audio/Effects/gameover_sound") as AudioClip;
        switchsound_left = Resources.Load("Audio/Effects/switchl") as AudioClip;
        switchsound_right = Resources.Load("Audio/Effects/switchr") as AudioClip;
        shield_deactivated_sound = Resources.Load("Audio/Effects/audio_point2") as AudioClip;
        shield_activated_sound = Resources.Load("Audio/Effects/shield_activated") as AudioClip;
        shuttle_sound = Resources.Load("Audio/Effects/audio_shuttle") as AudioClip;
        pause_sound = Resources.Load("Audio/Effects/pause") as AudioClip;
        fivepoint_sound = Resources.Load("Audio/Effects/audio_5point") as AudioClip;
        newrecord_sound = Resources.Load("Audio/Effects/NewRecord") as AudioClip;
        newpoint_sound = Resources.Load("Audio/Effects/newpoint") as AudioClip;
        bolt_sound = Resources.Load("Audio/Effects/audio_bolt") as AudioClip;
        achievement_sound = Resources.Load("Audio/Effects/UnlockPowerUp") as AudioClip;
        audio_clock = Resources.Load("Audio/Effects/audio_clock") as AudioClip;
        audio_nopoint = Resources.Load("Audio/Effects/audio_nopoint") as AudioClip;
        audio_trafficlight = Resources.Load("Audio/Effects/audio_trafficlight") as AudioClip;

        var currentCharacter = PlayerPrefs.GetString("PlayerCharacter", "Cartoon_Player1");
        // The voice clip played by the flag power-up is picked by the saved character name.
        audio_player = Resources.Load("Themes/Cartoon/Audio/Choose_" + currentCharacter) as AudioClip;

        if (GameType == enumGameType.Arcade)
        {
            // The list is already filled by the UpdateScore call above, so with score 0 this call
            // unlocks nothing.
            ConfigurePowerUps();
        }

        // The left half spawns after a zero wait and the right half after a random 0–1 s delay, so
        // the two halves start out of step. Each call sets LastBranch_*, which Update needs before
        // it can spawn on its own.
        StartCoroutine(StartGenerating(0f, ScreenSide.Left, Direction.ScrollDown));
        float ProbLR = Random.Range(0f, 1f);
        StartCoroutine(StartGenerating(ProbLR, ScreenSide.Right, Direction.ScrollDown));

        // Must be fetched before any scoring or time update reaches the new-record branch that
        // triggers animNewRecord.
        animL1 = NewPointLabel_L1.GetComponent<Animator>();
        animL2 = NewPointLabel_L2.GetComponent<Animator>();
        animR1 = NewPointLabel_R1.GetComponent<Animator>();
        animR2 = NewPointLabel_R2.GetComponent<Animator>();
        animNewRecord = NewRecordMessage.GetComponent<Animator>();

        Lev5UtilityScript.SaveNewGame(string.Empty);

        // Music stays off and silent when the saved setting is off.
        BackgroundMusic.enabled = (isMusicEnabled == 1);

        if (isMusicEnabled == 1)
        {
            BackgroundMusic.Play();
        }
    }

    private void ConfigurePowerUpsForTEST()
    {
        // FIRST TIME CHECK

        spritesPowerUps = Resources.LoadAll<Sprite>("Themes/Cartoon/PowerUps");

        if (listPowerUpsAvailable.Count == 0)
        {
            listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_shuttle"));
            listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_clock"));
        }
    }

    /// <summary>
    /// On the first call, while the list is empty, it loads the sprites, adds the four base
    /// power-ups, marks them unlocked and adds back every earlier unlock found in preferences.
    /// Later calls unlock at most one sprite each, and only when both the score threshold and the
    /// exact list Count match, so unlocks happen in order. For example, with only the base four,
    /// reaching 100 adds "point" (Count 5) and opens a notification, and 150 then adds "lock". If
    /// preferences already hold point and lock, Count starts at 6, so the next unlock is bolt at
    /// 200.
    /// </summary>
    private void ConfigurePowerUps()
    {
        // FIRST TIME CHECK

        spritesPowerUps = Resources.LoadAll<Sprite>("Themes/Cartoon/PowerUps");

        if (listPowerUpsAvailable.Count == 0)
        {
            listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_shield"));
            listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_clock"));
            listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_shuttle"));
            listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_nopoints"));

            PlayerPrefs.SetString("PowerUp_lev5icons_shield", "Y");
            PlayerPrefs.SetString("PowerUp_lev5icons_clock", "Y");
            PlayerPrefs.SetString("PowerUp_lev5icons_shuttle", "Y");
            PlayerPrefs.SetString("PowerUp_lev5icons_nopoints", "Y");

            // An unlock is stored as "Y". Any other value, or a missing key, counts as locked.
            if (PlayerPrefs.GetString("PowerUp_lev5icons_point", "N") == "Y")
            {
                listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_point"));
            }

            if (PlayerPrefs.GetString("PowerUp_lev5icons_lock", "N") == "Y")
            {
                listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_lock"));
            }

            if (PlayerPrefs.GetString("PowerUp_lev5icons_bolt", "N") == "Y")
            {
                listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_bolt"));
            }

            if (PlayerPrefs.GetString("PowerUp_lev5icons_trafficlight", "N") == "Y")
            {
                listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_trafficlight"));
            }

            if (PlayerPrefs.GetString("PowerUp_lev5icons_cloud", "N") == "Y")
            {
                listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_cloud"));
            }

            if (PlayerPrefs.GetString("PowerUp_lev5icons_flag", "N") == "Y")
            {
                listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_flag"));
            }

            if (PlayerPrefs.GetString("PowerUp_lev5icons_signs", "N") == "Y")
            {
                listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_signs"));
            }

            if (PlayerPrefs.GetString("PowerUp_lev5icons_dead", "N") == "Y")
            {
                listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_dead"));
            }

            if (PlayerPrefs.GetString("PowerUp_lev5icons_point10", "N") == "Y")
            {
                listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_point10"));
            }

            if (PlayerPrefs.GetString("PowerUp_lev5icons_nopoints10", "N") == "Y")
            {
                listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_nopoints10"));
            }
        }
        else if (CurrentScore >= 100 && listPowerUpsAvailable.Count == 4)
        {
            // Each unlock is saved at once and announced through Show_PowerUp_Notification, which
            // halts play until the player dismisses it. A jump that passes two thresholds unlocks
            // only one; the next waits for the following UpdateScore.
            listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_point"));
            PlayerPrefs.SetString("PowerUp_lev5icons_point", "Y");
            Show_PowerUp_Notification(listPowerUpsAvailable[listPowerUpsAvailable.Count - 1]);
        }
        else if (CurrentScore >= 150 && listPowerUpsAvailable.Count == 5)
        {
            listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_lock"));
            PlayerPrefs.SetString("PowerUp_lev5icons_lock", "Y");
            Show_PowerUp_Notification(listPowerUpsAvailable[listPowerUpsAvailable.Count - 1]);
        }
        else if (CurrentScore >= 200 && listPowerUpsAvailable.Count == 6)
        {
            listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_bolt"));
            PlayerPrefs.SetString("PowerUp_lev5icons_bolt", "Y");
            Show_PowerUp_Notification(listPowerUpsAvailable[listPowerUpsAvailable.Count - 1]);
        }
        else if (CurrentScore >= 300 && listPowerUpsAvailable.Count == 7)
        {
            listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_trafficlight"));
            PlayerPrefs.SetString("PowerUp_lev5icons_trafficlight", "Y");
            Show_PowerUp_Notification(listPowerUpsAvailable[listPowerUpsAvailable.Count - 1]);
        }
        else if (CurrentScore >= 350 && listPowerUpsAvailable.Count == 8)
        {
            listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_cloud"));
            PlayerPrefs.SetString("PowerUp_lev5icons_cloud", "Y");
            Show_PowerUp_Notification(listPowerUpsAvailable[listPowerUpsAvailable.Count - 1]);
        }
        else if (CurrentScore >= 450 && listPowerUpsAvailable.Count == 9)
        {
            listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_signs"));
            PlayerPrefs.SetString("PowerUp_lev5icons_signs", "Y");
            Show_PowerUp_Notification(listPowerUpsAvailable[listPowerUpsAvailable.Count - 1]);
        }
        else if (CurrentScore >= 500 && listPowerUpsAvailable.Count == 10)
        {
            listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_flag"));
            PlayerPrefs.SetString("PowerUp_lev5icons_flag", "Y");
            Show_PowerUp_Notification(listPowerUpsAvailable[listPowerUpsAvailable.Count - 1]);
        }
        else if (CurrentScore >= 550 && listPowerUpsAvailable.Count == 11)
        {
            listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_dead"));
            PlayerPrefs.SetString("PowerUp_lev5icons_dead", "Y");
            Show_PowerUp_Notification(listPowerUpsAvailable[listPowerUpsAvailable.Count - 1]);
        }
        else if (CurrentScore >= 600 && listPowerUpsAvailable.Count == 12)
        {
            listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_point10"));
            PlayerPrefs.SetString("PowerUp_lev5icons_point10", "Y");
            Show_PowerUp_Notification(listPowerUpsAvailable[listPowerUpsAvailable.Count - 1]);
        }
        else if (CurrentScore >= 650 && listPowerUpsAvailable.Count == 13)
        {
            listPowerUpsAvailable.Add(GetPowerUpSprite_ByName("lev5icons_nopoints10"));
            PlayerPrefs.SetString("PowerUp_lev5icons_nopoints10", "Y");
            Show_PowerUp_Notification(listPowerUpsAvailable[listPowerUpsAvailable.Count - 1]);
        }
    }

    /// <summary>
    /// Compares names exactly but ignores case. SingleOrDefault gives null when nothing matches and
    /// throws if two sprites match.
    /// </summary>
    Sprite GetPowerUpSprite_ByName(string SpriteName)
    {
        return spritesPowerUps.Where(t => t.name.ToLower() == SpriteName.ToLower()).SingleOrDefault();
    }

    /// <summary>
    /// Picks uniformly among the unlocked sprites. The int overload of Random.Range excludes its
    /// upper bound, so every index is valid.
    /// </summary>
    Sprite GetRandomPowerUp()
    {
        int index = UnityEngine.Random.Range(0, listPowerUpsAvailable.Count);
        return listPowerUpsAvailable[index];
    }

    /// <summary>
    /// Delays a single spawn. Start uses it only to offset the two halves at the start.
    /// </summary>
    private IEnumerator StartGenerating(float WaitTime, ScreenSide LeftRight, Direction ScrollDirection)
    {
        yield return new WaitForSeconds(WaitTime);

        GenerateRandomBranches(LeftRight, ScrollDirection);
    }

    /// <summary>
    /// Editor gizmos at the four view corners. They read a Camera on this same GameObject, whereas
    /// game code uses Camera.main.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Camera c = GetComponent<Camera>();

        Vector3 TopRight = c.ViewportToWorldPoint(new Vector3(1f, 1f, c.nearClipPlane));
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(TopRight, 0.1f);

        Vector3 BottomLeft = c.ViewportToWorldPoint(new Vector3(0f, 0f, c.nearClipPlane));
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(BottomLeft, 0.1f);

        Vector3 BottomRight = c.ViewportToWorldPoint(new Vector3(1f, 0f, c.nearClipPlane));
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(BottomRight, 0.1f);

        Vector3 TopLeft = c.ViewportToWorldPoint(new Vector3(0f, 1f, c.nearClipPlane));
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(TopLeft, 0.1f);
    }

    /// <summary>
    /// Takes the first free pooled branch of the given lane side and marks it used. When all 20 of
    /// that side are out, it logs the message, shows it on ErrorLabel and returns null.
    /// </summary>
    private GameObject GetFreeBranch(ScreenSide BranchSide)
    {
        var _listBranches = listBranches
            .Where(b => b.BranchSide == BranchSide && b.IsFree == true);

        Lev5BaseClass freeObj = _listBranches.FirstOrDefault();
        if (freeObj != null)
        {
            freeObj.IsFree = false;
            return freeObj.BranchControl;
        }
        else
        {
            UnityEngine.Debug.Log("No more branches!");
            ErrorLabel.text = "Errore: No more branches!";
            return null;
        }
    }

    /// <summary>
    /// Same as GetFreeBranch, but for the 10 pooled power-ups, with no side filter.
    /// </summary>
    private GameObject GetFreePowerUp()
    {
        var _listBranches = listPowerUps
            .Where(b => b.IsFree == true);

        Lev5BaseClass freeObj = _listBranches.FirstOrDefault();
        if (freeObj != null)
        {
            freeObj.IsFree = false;
            return freeObj.BranchControl;
        }
        else
        {
            UnityEngine.Debug.Log("No more PowerUps!");
            ErrorLabel.text = "Errore: No more PowerUps!";
            return null;
        }
    }

    /// <summary>
    /// Hides the object and marks its pool entry free so GetFreeBranch can hand it out again. An
    /// object that is not in the pool is still hidden, but no entry changes.
    /// </summary>
    public void DisableBranch(GameObject Branch)
    {
        var _listBranches = listBranches
                                    .Where(b => b.BranchControl == Branch);

        Branch.SetActive(false);
        Lev5BaseClass UsedObj = _listBranches.SingleOrDefault();

        if (UsedObj != null)
        {
            UsedObj.IsFree = true;
        }
    }

    /// <summary>
    /// Returns a power-up to its pool in the same way DisableBranch returns a branch.
    /// </summary>
    public void DisablePowerUp(GameObject PowerUpControl)
    {
        PowerUpControl.SetActive(false);
        Lev5BaseClass UsedObj = listPowerUps.Where(b => b.BranchControl == PowerUpControl).SingleOrDefault();

        if (UsedObj != null)
        {
            UsedObj.IsFree = true;
        }
    }

    /// <summary>
    /// Spawns one object, a branch or a power-up, on one half. The half can be redirected by
    /// traffic-light effects. It picks the lane, rolls for a power-up, places the object below the
    /// view, gives it the half's player and speed and records it as that half's last object.
    /// </summary>
    private void GenerateRandomBranches(ScreenSide LeftRight, Direction ScrollingDirection)
    {
        if (!bGameOver && !PowerUpNotificationShow && !bGamePaused)
        {
            // isPowerUpBranch says whether a power-up may be rolled on this half. isPowerUp holds
            // the result of the roll.
            bool isPowerUp = false;
            bool isPowerUpBranch = true;

            int BranchPosition = 0;
            Vector3 BranchPos = new Vector3();

            // Random.Range(0, 2) yields 0 or 1, that is Left or Right. Here it selects the lane
            // within the half, and the branch pool side, rather than the half.
            ScreenSide PowerUpLeftRight = (ScreenSide)Random.Range(0, 2);

            // CHECK POWERUP STOP

            if (listPowerUp_STOP_Left.Count != 0)
            {
                // A traffic light on the left half moves this spawn to the right half, so a call
                // made for the left produces a right-side object. The next check does the reverse
                // for the right.
                LeftRight = ScreenSide.Right;
                UnityEngine.Debug.Log("No LEFT Scrolling");
            }

            if (listPowerUp_STOP_Right.Count != 0)
            {
                LeftRight = ScreenSide.Left;
                UnityEngine.Debug.Log("No RIGHT Scrolling");
            }

            // With both halves stopped there is nowhere to spawn, so nothing is created until one
            // effect ends.
            if (listPowerUp_STOP_Left.Count != 0 && listPowerUp_STOP_Right.Count != 0)
            {
                UnityEngine.Debug.Log("NOTHING to Generate");
                return;
            }

            // Lane numbers: 1 is the left half's left lane (branch at the left bar), 2 the left
            // half's right lane (branch at x 0), 3 the right half's left lane (x 0) and 4 the
            // right half's right lane (right bar).
            if (LeftRight == ScreenSide.Left)
            {
                isPowerUpBranch = !StopPowerUp_Left;

                if (PowerUpLeftRight == ScreenSide.Left)
                {
                    BranchPos.x = VerticalBarLeft.transform.position.x;
                    BranchPosition = 1;
                }
                else
                {
                    BranchPos.x = 0f;
                    BranchPosition = 2;
                }
            }
            else if (LeftRight == ScreenSide.Right)
            {
                isPowerUpBranch = !StopPowerUp_Right;
                if (PowerUpLeftRight == ScreenSide.Left)
                {
                    BranchPos.x = 0f;
                    BranchPosition = 3;
                }
                else
                {
                    BranchPos.x = VerticalBarRight.transform.position.x;
                    BranchPosition = 4;
                }
            }

            // TimeAttack never gets power-ups, whatever the half allows.
            if (GameType == enumGameType.Timeattack)
            {
                isPowerUpBranch = false;
            }

            if(isPowerUpBranch)
            {
                // A float in 0–100 at or below 15 gives about a 15% chance that this spawn is a
                // power-up instead of a branch.
                float RandomNumber = UnityEngine.Random.Range(0f, 100f);
                if (RandomNumber <= 15f)
                {
                    isPowerUp = true;

                    // Power-ups sit at the lane centres -2.1, -0.9, 0.9 and 2.1, the same x values
                    // MovePlayer and checkTouch send the players to.
                    if (LeftRight == ScreenSide.Left)
                    {
                        if (PowerUpLeftRight == ScreenSide.Left)
                        {
                            BranchPos.x = -2.1f;
                            BranchPosition = 1;
                        }
                        else
                        {
                            BranchPos.x = -0.9F;
                            BranchPosition = 2;
                        }
                    }
                    else if (LeftRight == ScreenSide.Right)
                    {
                        // On the right half, a Right lane gives position 3 at x 0.9, and any other
                        // lane gives position 4 at x 2.1.
                        if (PowerUpLeftRight == ScreenSide.Right)
                        {
                            BranchPos.x = 0.9F;
                            BranchPosition = 3;
                        }
                        else
                        {
                            BranchPos.x = 2.1f;
                            BranchPosition = 4;
                        }
                    }
                }
            }

            // Every call in this class passes ScrollDown, so new objects appear at y -6.5.
            if (ScrollingDirection == Direction.ScrollDown)
            {
                BranchPos.y = -6.5f;
            }
            else
            {
                BranchPos.y = 6.5f;
            }

            if (isPowerUp)
            {
                BranchPos.z = -7f;

                // In TimeAttack this pool is empty, but isPowerUp is false there, so this path is
                // not reached.
                GameObject _chBranch = GetFreePowerUp();
                _chBranch.transform.position = BranchPos;

                Lev5PowerUpScript _ch = _chBranch.GetComponent<Lev5PowerUpScript>();
                _ch.manager = this;

                if (LeftRight == ScreenSide.Left)
                {
                    _ch.CurrentPlayer = PlayerLeft;
                    _ch.ScrollingSpeed = ScrollingSpeed_Left;
                    // The power-up becomes the half's last object, so the next spawn gap is
                    // measured from it too.
                    LastBranch_Left = _chBranch;
                }
                else if (LeftRight == ScreenSide.Right)
                {
                    _ch.CurrentPlayer = PlayerRight;
                    _ch.ScrollingSpeed = ScrollingSpeed_Right;
                    LastBranch_Right = _chBranch;
                }

                _ch.PowerUpPosition = BranchPosition;
                _ch.Direction = (int)ScrollingDirection;
                _ch.StopMoving = false;

                // Shows one of the power-ups unlocked so far.
                _ch.SetRandomPowerUp(GetRandomPowerUp());

                _chBranch.SetActive(true);
                _ch.EnableAndShow();
            }
            else
            {
                // Counted before ShowRecordLineIfNeeded below, so the line marks branch number
                // record + 1.
                BranchNumber++;
                BranchPos.z = -5f;

                // The pool side follows the lane, not the half: lanes 1 and 3 take RL branches and
                // lanes 2 and 4 take RR branches, so both halves share the same 20 of each.
                GameObject _chBranch = GetFreeBranch(PowerUpLeftRight);
                _chBranch.transform.position = BranchPos;

                Lev5BranchScript _ch = _chBranch.GetComponent<Lev5BranchScript>();
                _ch.manager = this;

                if (LeftRight == ScreenSide.Left)
                {
                    _ch.CurrentPlayer = PlayerLeft;
                    _ch.ScrollingSpeed = ScrollingSpeed_Left;
                    LastBranch_Left = _chBranch;
                }
                else if (LeftRight == ScreenSide.Right)
                {
                    _ch.CurrentPlayer = PlayerRight;
                    _ch.ScrollingSpeed = ScrollingSpeed_Right;
                    LastBranch_Right = _chBranch;
                }

                _ch.BranchPosition = BranchPosition;
                _ch.StopMoving = false;
                _ch.Direction = (int)ScrollingDirection;

                _ch.SetRandomObstacle();

                _chBranch.SetActive(true);
                _ch.EnableAndShow();
                // Called only for branches, since only branches advance BranchNumber.
                ShowRecordLineIfNeeded(BranchPos, LeftRight, ScrollingDirection);
            }
        }
    }

    /// <summary>
    /// Shows the record line beside one particular branch. It reads the unsuffixed "RecordScore"
    /// key in both modes, and the local CurrentRecord hides the field of the same name. For
    /// example, a stored record of 42 puts the line at branch 43's y, at x -2.72 or 2.72 by half
    /// and at z 8, and gives it the value 43.
    /// </summary>
    private void ShowRecordLineIfNeeded(Vector3 BranchPosition, ScreenSide LeftRight, Direction ScrollingDirection)
    {
        int CurrentRecord = PlayerPrefs.GetInt("RecordScore", 0);
        if (BranchNumber == (CurrentRecord + 1))
        {
            Lev5RecordScript _ch = RecordLine.GetComponent<Lev5RecordScript>();

            Vector3 RecordLinePos = BranchPosition;
            RecordLinePos.z = 8f;
            _ch.manager = this;

            // Defaults to the left player, then the branch below overwrites it for the spawning
            // half.
            _ch.CurrentPlayer = PlayerLeft;
            if (LeftRight == ScreenSide.Left)
            {
                _ch.CurrentPlayer = PlayerLeft;
                _ch.ScrollingSpeed = ScrollingSpeed_Left;
                RecordLinePos.x = -2.72f;
            }
            else if (LeftRight == ScreenSide.Right)
            {
                _ch.CurrentPlayer = PlayerRight;
                _ch.ScrollingSpeed = ScrollingSpeed_Right;
                RecordLinePos.x = 2.72f;
            }
            _ch.Direction = (int)ScrollingDirection;

            RecordLine.transform.position = RecordLinePos;

            _ch.SetValue(BranchNumber);
            RecordLine.SetActive(true);
        }
    }

    /// <summary>
    /// Shows "+N" over the lane a point came from: positions 1–4 choose one of four labels. It does
    /// nothing in TimeAttack, for N ≤ 0, or for any other position. The scale is zeroed first, so
    /// the label stays invisible until its animator scales it up.
    /// </summary>
    public void StartNewScoreAnimation(int newScore, int BranchPosition)
    {
        switch (GameType)
        {
            case enumGameType.Arcade:
                {
                    if (newScore > 0)
                    {
                        switch (BranchPosition)
                        {
                            case 1:
                                NewPointLabel_L1.transform.localScale = new Vector3(0f, 0f, 0f);
                                NewPointLabel_L1.text = "+" + newScore;
                                animL1.SetTrigger("StartAnimation");
                                break;

                            case 2:
                                NewPointLabel_L2.transform.localScale = new Vector3(0f, 0f, 0f);
                                NewPointLabel_L2.text = "+" + newScore;
                                animL2.SetTrigger("StartAnimation");
                                break;

                            case 3:
                                NewPointLabel_R1.transform.localScale = new Vector3(0f, 0f, 0f);
                                NewPointLabel_R1.text = "+" + newScore;
                                animR1.SetTrigger("StartAnimation");
                                break;

                            case 4:
                                NewPointLabel_R2.transform.localScale = new Vector3(0f, 0f, 0f);
                                NewPointLabel_R2.text = "+" + newScore;
                                animR2.SetTrigger("StartAnimation");
                                break;
                        }
                    }

                    break;
                }
            case enumGameType.Timeattack:
                break;
        }
    }

    /// <summary>
    /// Called every running frame in TimeAttack and once from Start. It refreshes the time labels,
    /// checks the record and raises speed every 4 s of unpaused play.
    /// </summary>
    public void UpdateTime()
    {
        TimeSpan ts = GameTimer.Elapsed;
        TimeSpan TSGap = GameTimerGap.Elapsed;
        // Truncated to whole milliseconds, the unit stored as the TimeAttack record.
        CurrentTime = (int)ts.TotalMilliseconds;

        TimeSpan TSRecord = TimeSpan.FromMilliseconds(CurrentTimeRecord);

        if (savedLanguage == "it")
        {
            CurrentScoreLabel.text = string.Format("Tempo: {0}", Lev5UtilityScript.FormatTime(ts));
        }
        else
        {
            CurrentScoreLabel.text = string.Format("Time: {0}", Lev5UtilityScript.FormatTime(ts));
        }

        // With no stored record (0), this becomes true as soon as any time has passed.
        if (CurrentTime > CurrentTimeRecord)
        {
            if (!NewRecordAlreadyDisplayed)
            {
                audioSrc.PlayOneShot(newrecord_sound);
                animNewRecord.SetTrigger("StartAnimation");
                NewRecordAlreadyDisplayed = true;
            }

            if (savedLanguage == "it")
            {
                CurrentRecordLabel.text = string.Format("Record: {0}", Lev5UtilityScript.FormatTime(ts));
            }
            else
            {
                CurrentRecordLabel.text = string.Format("Best: {0}", Lev5UtilityScript.FormatTime(ts));
            }
        }
        else
        {
            if (savedLanguage == "it")
            {
                CurrentRecordLabel.text = string.Format("Record: {0}", Lev5UtilityScript.FormatTime(TSRecord));
            }
            else
            {
                CurrentRecordLabel.text = string.Format("Best: {0}", Lev5UtilityScript.FormatTime(TSRecord));
            }
        }

        if (savedLanguage == "it")
        {
            ScoreLabel.text = string.Format("Tempo: {0}", Lev5UtilityScript.FormatTime(ts));
        }
        else
        {
            ScoreLabel.text = string.Format("Time: {0}", Lev5UtilityScript.FormatTime(ts));
        }

        // Every 4 s of running time adds 0.2 to both speeds: after 20 s, a 3.0 start has become
        // 4.0. Reset followed by Start restarts the gap timer from zero.
        if (TSGap.TotalSeconds >= 4)
        {
            UpdateBaseSpeed(0.2f);
            UnityEngine.Debug.Log("UPG => L " + ScrollingSpeed_Left + " - R " + ScrollingSpeed_Right);
            GameTimerGap.Reset();
            GameTimerGap.Start();
        }
    }

    private bool IsDivisible(int x, int n)
    {
        return (x % n) == 0;
    }

    /// <summary>
    /// In Arcade, adds the points (which may be negative), keeps the score at 0 or more, checks for
    /// unlocks, refreshes the labels and counts positive events toward the next speed step. It does
    /// nothing in TimeAttack. BranchPosition is not read here.
    /// </summary>
    public void UpdateScore(int newScore, int BranchPosition)
    {
        switch (GameType)
        {
            case enumGameType.Arcade:
                {
                    // The sound plays only for a gain. Losses and 0 are silent.
                    if (newScore >= 1)
                    {
                        audioSrc.PlayOneShot(newpoint_sound);
                    }

                    // Negative totals are clamped: a score of 3 hit by -5 ends at 0, not -2.
                    CurrentScore += newScore;
                    if (CurrentScore < 0)
                    {
                        CurrentScore = 0;
                    }

                    // Runs on every call, including 0-point refreshes, because an unlock depends
                    // on the new score.
                    ConfigurePowerUps();

                    if (savedLanguage == "it")
                    {
                        CurrentScoreLabel.text = string.Format("Punti: {0}", CurrentScore.ToString("N0"));
                    }
                    else
                    {
                        CurrentScoreLabel.text = string.Format("Score: {0}", CurrentScore.ToString("N0"));
                    }

                    // While the record is beaten, the record label shows the live score. The
                    // stored record changes only in GameOver.
                    if (CurrentScore > CurrentRecord)
                    {
                        if (!NewRecordAlreadyDisplayed)
                        {
                            audioSrc.PlayOneShot(newrecord_sound);
                            animNewRecord.SetTrigger("StartAnimation");
                            NewRecordAlreadyDisplayed = true;
                        }

                        if (savedLanguage == "it")
                        {
                            CurrentRecordLabel.text = string.Format("Record: {0}", CurrentScore.ToString("N0"));
                        }
                        else
                        {
                            CurrentRecordLabel.text = string.Format("Best: {0}", CurrentScore.ToString("N0"));
                        }
                    }
                    else
                    {
                        if (savedLanguage == "it")
                        {
                            CurrentRecordLabel.text = string.Format("Record: {0}", CurrentRecord.ToString("N0"));
                        }
                        else
                        {
                            CurrentRecordLabel.text = string.Format("Best: {0}", CurrentRecord.ToString("N0"));
                        }
                    }

                    if (savedLanguage == "it")
                    {
                        ScoreLabel.text = string.Format("Punti: {0}", CurrentScore.ToString("N0"));
                    }
                    else
                    {
                        ScoreLabel.text = string.Format("Score: {0}", CurrentScore.ToString("N0"));
                    }

                    if (newScore > 0)
                    {
                        // One count per positive call whatever the amount, so +1 and +10 each
                        // count once.
                        ScoreGap++;

                        // A speed step raises the base speed and then overwrites the speed of
                        // every active object on both halves, which would set objects halted by a
                        // traffic light moving again. While a light is active the step therefore
                        // waits. ScoreGap keeps counting, and because the test is ≥ 20, the step
                        // comes at the first positive event after the light ends.
                        if (ScoreGap >= ScoreGapLimit &&
                            listPowerUp_STOP_Left.Count == 0 && listPowerUp_STOP_Right.Count == 0)
                        {
                            UpdateBaseSpeed(0.18f);
                            UnityEngine.Debug.Log("UPG => L " + ScrollingSpeed_Left + " - R " + ScrollingSpeed_Right);
                            ScoreGap = 0;
                        }
                    }
                    break;
                }
            case enumGameType.Timeattack:
                break;
        }
    }

    /// <summary>
    /// Adds the same delta to both base speeds, then pushes the new values to every active object
    /// on each half. The cap tests only the left speed before adding, so it can end slightly above
    /// 10: 9.9 + 0.18 gives 10.08, and later calls then change nothing. A temporary shuttle or
    /// clock on the left also counts toward this test.
    /// </summary>
    public void UpdateBaseSpeed(float SpeedDelta)
    {
        if (ScrollingSpeed_Left <= 10f)
        {
            ScrollingSpeed_Left += SpeedDelta;
            ScrollingSpeed_Right += SpeedDelta;

            SetScrollingSpeed(ScrollingSpeed_Left, ScreenSide.Left);
            SetScrollingSpeed(ScrollingSpeed_Right, ScreenSide.Right);

            // Each speed step raises the music pitch by 0.002.
            BackgroundMusic.pitch += 0.002f;
        }
    }

    /// <summary>
    /// Applies a collected power-up by its sprite name to the half of the player who collected it
    /// (ScreenSize "L" or "R") or to the whole game. Tags that are not listed do nothing.
    /// </summary>
    public void GetPowerUp(string PowerUpTag, GameObject CurrentPlayer)
    {
        float Delta = 0f;
        Lev5PowerUp_RestartingInfo ppInfo = new Lev5PowerUp_RestartingInfo();

        Lev5PlayerScript playerScript = CurrentPlayer.GetComponent<Lev5PlayerScript>();

        switch (PowerUpTag)
        {
            case "lev5icons_shield":
                // Lives is only counted here, while the player script gets its own life through
                // Add_Life.
                Lives++;
                playerScript.Add_Life(1);
                playerScript.SetSprite_Shield();
                audioSrc.PlayOneShot(shield_activated_sound);
                break;

            case "lev5icons_shuttle":
            case "lev5icons_clock":

                // Changes the half's base speed and the speed of its active objects at once, so
                // later spawns on that half also use the new speed. Effects stack: two shuttles on
                // the left add 2, and each removes its own 1 when it ends.
                if (PowerUpTag == "lev5icons_shuttle")
                {
                    audioSrc.PlayOneShot(shuttle_sound);
                    Delta = ScrollingSpeed_Shuttle;
                    if (playerScript.ScreenSize == "L")
                    {
                        ScrollingSpeed_Left += ScrollingSpeed_Shuttle;
                        SetScrollingSpeed(playerScript, ScrollingSpeed_Left, ScreenSide.Left);
                    }
                    else if (playerScript.ScreenSize == "R")
                    {
                        ScrollingSpeed_Right += ScrollingSpeed_Shuttle;
                        SetScrollingSpeed(playerScript, ScrollingSpeed_Right, ScreenSide.Right);
                    }
                }
                else if (PowerUpTag == "lev5icons_clock")
                {
                    audioSrc.PlayOneShot(audio_clock);
                    Delta = ScrollingSpeed_Clock;
                    if (playerScript.ScreenSize == "L")
                    {
                        ScrollingSpeed_Left += ScrollingSpeed_Clock;
                        SetScrollingSpeed(playerScript, ScrollingSpeed_Left, ScreenSide.Left);
                    }
                    else if (playerScript.ScreenSize == "R")
                    {
                        ScrollingSpeed_Right += ScrollingSpeed_Clock;
                        SetScrollingSpeed(playerScript, ScrollingSpeed_Right, ScreenSide.Right);
                    }
                }

                // StartTime lets a pause measure elapsed time. PowerUpName tells
                // PowerUp_RestoreSpeed and the resume code which list the entry belongs to.
                ppInfo = new Lev5PowerUp_RestartingInfo()
                {
                    StartTime = System.DateTime.Now,
                    PowerUpName = PowerUpTag
                };

                // TimeDiff 0 marks a fresh effect: the coroutine lists it and waits the full 5 s.
                StartCoroutine(PowerUp_RestoreSpeed(playerScript.ScreenSize, Delta, PowerUpTag, ppInfo, 0));
                break;

            // The freeze lasts a fixed 2 s and is not listed for pause handling. Pausing does not
            // change timeScale, so the 2 s keep running during a pause.
            case "lev5icons_lock":
                playerScript.SetSprite_Frozen();
                playerScript.DisablePlayerMovements();
                StartCoroutine(PowerUp_RestoreDefaultPlayer(CurrentPlayer));
                break;

            // Also counts as one positive event toward the next speed step.
            case "lev5icons_point":
                audioSrc.PlayOneShot(fivepoint_sound);
                UpdateScore(5, 0);
                break;

            // Halts only the objects already active on that half and leaves the base speed alone,
            // so the restore can set them back to ScrollingSpeed_*. The STOP entry added by the
            // coroutine also stops new spawns on that half for 5 s.
            case "lev5icons_trafficlight":
                audioSrc.PlayOneShot(audio_trafficlight);
                if (playerScript.ScreenSize == "L")
                {
                    SetScrollingSpeed(playerScript, 0f, ScreenSide.Left);
                }
                else if (playerScript.ScreenSize == "R")
                {
                    SetScrollingSpeed(playerScript, 0f, ScreenSide.Right);
                }

                ppInfo = new Lev5PowerUp_RestartingInfo()
                {
                    StartTime = System.DateTime.Now
                };
                StartCoroutine(PowerUp_RestoreDefaultScrollingSpeed(playerScript, ppInfo, 0));
                break;

            // Moves the half's fog into view over 2.5 s. FogComplete moves it away after 5 s.
            case "lev5icons_cloud":
                GameObject fogPowerUpCloud = null;
                if (playerScript.ScreenSize == "L")
                {
                    fogPowerUpCloud = FogLeftItem;
                }
                else if (playerScript.ScreenSize == "R")
                {
                    fogPowerUpCloud = FogRightItem;
                }

                fogPowerUpCloud.gameObject.SetActive(true);
                iTween.MoveTo(fogPowerUpCloud.gameObject, iTween.Hash("y", -4f, "time", 2.5f, "EaseType", "spring"));
                // The fog is moved away only if play is running when the 5 s end. The coroutine
                // does not wait a second time.
                StartCoroutine(FogComplete(playerScript.ScreenSize));
                break;

            case "lev5icons_flag":
                audioSrc.PlayOneShot(audio_player);
                playerScript.SetImmune();
                break;

            // Affects both players, whoever collected it. A second signs power-up turns the
            // inversion off and restores the default sprites.
            case "lev5icons_signs":

                if (InvertControls)
                {
                    PlayerLeft.GetComponent<Lev5PlayerScript>().SetSprite_Default();
                    PlayerRight.GetComponent<Lev5PlayerScript>().SetSprite_Default();
                }
                else
                {
                    PlayerLeft.GetComponent<Lev5PlayerScript>().SetSprite_Drunk();
                    PlayerRight.GetComponent<Lev5PlayerScript>().SetSprite_Drunk();
                }

                InvertControls = !InvertControls;
                break;

            case "lev5icons_bolt":
                audioSrc.PlayOneShot(bolt_sound);
                // Finds only active objects with the Branch tag. Each one must carry a
                // Lev5BranchScript with CurrentPlayer set.
                GameObject[] go = GameObject.FindGameObjectsWithTag("Branch");
                foreach (GameObject branch in go)
                {
                    // Keeps branches on the collector's half whose side matches the collector's
                    // current lane. RL branches match lane "L" and RR branches match lane "R", so
                    // the bolt clears exactly the lane the player stands in.
                    if (branch.gameObject.GetComponent<Lev5BranchScript>().CurrentPlayer.GetComponent<Lev5PlayerScript>().ScreenSize == playerScript.ScreenSize && branch.gameObject.activeSelf)
                    {
                        if (branch.gameObject.name.StartsWith("RLBranch") && playerScript.ScreenPos == "L" ||
                                branch.gameObject.name.StartsWith("RRBranch") && playerScript.ScreenPos == "R")
                        {
                            branch.gameObject.GetComponent<Lev5BranchScript>().DisableAndHide();
                        }
                    }
                }
                break;

            // Loses 5 points, clamped at 0 by UpdateScore.
            case "lev5icons_nopoints":
                audioSrc.PlayOneShot(audio_nopoint);
                UpdateScore(-5, 0);
                break;

            case "lev5icons_point10":
                audioSrc.PlayOneShot(fivepoint_sound);
                UpdateScore(10, 0);
                break;

            case "lev5icons_nopoints10":
                audioSrc.PlayOneShot(audio_nopoint);
                UpdateScore(-10, 0);
                break;

            // Ends the round immediately.
            case "lev5icons_dead":
                GameOver();
                break;
        }
    }

    /// <summary>
    /// Waits 5 s, then tweens the fog of the given half down to y -15 over 2.5 s. The fog object
    /// stays active.
    /// </summary>
    private IEnumerator FogComplete(string LeftRight)
    {
        yield return new WaitForSeconds(5f);

        if (!bGameOver && !PowerUpNotificationShow && !bGamePaused)
        {
            if (LeftRight == "L")
            {
                iTween.MoveTo(FogLeftItem.gameObject, iTween.Hash("y", -15f, "time", 2.5f));
            }
            else if (LeftRight == "R")
            {
                iTween.MoveTo(FogRightItem.gameObject, iTween.Hash("y", -15f, "time", 2.5f));
            }
        }
    }

    /// <summary>
    /// Sets the speed of active objects on one half only. Lane positions 1–2 belong to the left
    /// half and 3–4 to the right. Inactive pool entries keep their old speed until
    /// GenerateRandomBranches gives them the current one on spawn.
    /// </summary>
    private void SetScrollingSpeed(float NewScrollingSpeed, ScreenSide LeftRight)
    {
        foreach (var _branch in listBranches)
        {
            if (LeftRight == ScreenSide.Left)
            {
                if (_branch.BranchControl.activeSelf && _branch.BranchControl.GetComponent<Lev5BranchScript>().BranchPosition <= 2)
                {
                    _branch.BranchControl.GetComponent<Lev5BranchScript>().ScrollingSpeed = NewScrollingSpeed;
                }
            }
            else if (LeftRight == ScreenSide.Right)
            {
                if (_branch.BranchControl.activeSelf && _branch.BranchControl.GetComponent<Lev5BranchScript>().BranchPosition > 2)
                {
                    _branch.BranchControl.GetComponent<Lev5BranchScript>().ScrollingSpeed = NewScrollingSpeed;
                }
            }
        }

        foreach (var ppItem in listPowerUps)
        {
            if (LeftRight == ScreenSide.Left)
            {
                if (ppItem.BranchControl.activeSelf && ppItem.BranchControl.GetComponent<Lev5PowerUpScript>().PowerUpPosition <= 2)
                {
                    ppItem.BranchControl.GetComponent<Lev5PowerUpScript>().ScrollingSpeed = NewScrollingSpeed;
                }
            }
            else if (LeftRight == ScreenSide.Right)
            {
                if (ppItem.BranchControl.activeSelf && ppItem.BranchControl.GetComponent<Lev5PowerUpScript>().PowerUpPosition > 2)
                {
                    ppItem.BranchControl.GetComponent<Lev5PowerUpScript>().ScrollingSpeed = NewScrollingSpeed;
                }
            }
        }
    }

    /// <summary>
    /// Same selection as the two-argument overload. The playerScript argument is not read.
    /// </summary>
    private void SetScrollingSpeed(Lev5PlayerScript playerScript, float NewScrollingSpeed, ScreenSide LeftRight)
    {
        foreach (var _branch in listBranches)
        {
            if (LeftRight == ScreenSide.Left)
            {
                if (_branch.BranchControl.activeSelf && _branch.BranchControl.GetComponent<Lev5BranchScript>().BranchPosition <= 2)
                {
                    _branch.BranchControl.GetComponent<Lev5BranchScript>().ScrollingSpeed = NewScrollingSpeed;
                }
            }
            else if (LeftRight == ScreenSide.Right)
            {
                if (_branch.BranchControl.activeSelf && _branch.BranchControl.GetComponent<Lev5BranchScript>().BranchPosition > 2)
                {
                    _branch.BranchControl.GetComponent<Lev5BranchScript>().ScrollingSpeed = NewScrollingSpeed;
                }
            }
        }

        foreach (var ppItem in listPowerUps)
        {
            if (LeftRight == ScreenSide.Left)
            {
                if (ppItem.BranchControl.activeSelf && ppItem.BranchControl.GetComponent<Lev5PowerUpScript>().PowerUpPosition <= 2)
                {
                    ppItem.BranchControl.GetComponent<Lev5PowerUpScript>().ScrollingSpeed = NewScrollingSpeed;
                }
            }
            else if (LeftRight == ScreenSide.Right)
            {
                if (ppItem.BranchControl.activeSelf && ppItem.BranchControl.GetComponent<Lev5PowerUpScript>().PowerUpPosition > 2)
                {
                    ppItem.BranchControl.GetComponent<Lev5PowerUpScript>().ScrollingSpeed = NewScrollingSpeed;
                }
            }
        }
    }

    /// <summary>
    /// Freezes or releases every pooled object, active or not, and the two players' particles.
    /// Releasing restores movement at each object's stored speed.
    /// </summary>
    private void SetScrolling_StartStop(bool StopMoving)
    {
        foreach (var _branch in listBranches)
        {
            _branch.BranchControl.GetComponent<Lev5BranchScript>().StopMoving = StopMoving;
        }

        foreach (var ppItem in listPowerUps)
        {
            ppItem.BranchControl.GetComponent<Lev5PowerUpScript>().StopMoving = StopMoving;
        }

        if (StopMoving)
        {
            PlayerLeftScript.ParticleObject.Pause();
            PlayerRightScript.ParticleObject.Pause();
        }
        else
        {
            PlayerLeftScript.ParticleObject.Play();
            PlayerRightScript.ParticleObject.Play();
        }
    }

    /// <summary>
    /// Ends a traffic-light effect. With TimeDiff 0 it lists the entry and waits 5 s. A nonzero
    /// TimeDiff comes from the resume code with the remaining seconds. When the wait ends in
    /// running play, it unlists the entry and sets the half's active objects back to the base
    /// speed. For example, a light collected, then a pause 2 s later, comes back with 3 s left once
    /// the countdown ends.
    /// </summary>
    private IEnumerator PowerUp_RestoreDefaultScrollingSpeed(Lev5PlayerScript playerScript, Lev5PowerUp_RestartingInfo ppStop, double TimeDiff)
    {
        UnityEngine.Debug.Log("Restore in " + TimeDiff);
        if (TimeDiff == 0)
        {
            if (playerScript.ScreenSize == "L")
            {
                listPowerUp_STOP_Left.Add(ppStop);
            }
            else
            {
                listPowerUp_STOP_Right.Add(ppStop);
            }

            // 5 s is the same length Manage_PowerUp_Restarting_onUnPause subtracts from, so both
            // places must change together.
            TimeDiff = 5;
        }

        // Snapshot used after the wait: if the resume code has reset StartTime meanwhile, this
        // instance leaves the entry to the new one.
        System.DateTime StartTime = ppStop.StartTime;
        yield return new WaitForSeconds((float)TimeDiff);

        // When the wait ends during a pause, a game over or a notification, the entry is left in
        // the STOP list on purpose. The unpause handler then restarts it with its remaining time.
        // While the entry stays, that half gets no new branches. Once restarted, its StartTime is
        // new, and the coroutine that was waiting before leaves it to the restarted one.
        if (!bGameOver && !PowerUpNotificationShow && !bGamePaused && ppStop.StartTime == StartTime)
        {
            UnityEngine.Debug.Log("Restored in " + TimeDiff);
            if (playerScript.ScreenSize == "L")
            {
                listPowerUp_STOP_Left.Remove(ppStop);
                SetScrollingSpeed(playerScript, ScrollingSpeed_Left, ScreenSide.Left);
            }
            else if (playerScript.ScreenSize == "R")
            {
                listPowerUp_STOP_Right.Remove(ppStop);
                SetScrollingSpeed(playerScript, ScrollingSpeed_Right, ScreenSide.Right);
            }
        }
        else
        {
            UnityEngine.Debug.Log("RESTORE SENZA REMOVE");
        }
    }

    /// <summary>
    /// Unfreezes the player after 2 s of scaled time, regardless of pause state.
    /// </summary>
    private IEnumerator PowerUp_RestoreDefaultPlayer(GameObject CurrentPlayer)
    {
        yield return new WaitForSeconds(2f);

        Lev5PlayerScript playerScript = CurrentPlayer.GetComponent<Lev5PlayerScript>();
        playerScript.SetSprite_Default();
        playerScript.EnablePlayerMovements();
    }

    /// <summary>
    /// Ends a shuttle or clock effect. With TimeDiff 0 it lists the entry in the list chosen by
    /// name and side and waits 5 s; otherwise it waits the remaining time given by the resume code.
    /// On expiry it subtracts Delta from the half's current base speed, so steps gained meanwhile
    /// are kept. For example, left 2.0 plus shuttle gives 3.0, a step during the effect makes 3.18,
    /// and the restore leaves 2.18.
    /// </summary>
    private IEnumerator PowerUp_RestoreSpeed(string playerSide, float Delta, string PowerUpName, Lev5PowerUp_RestartingInfo ppPowerUp, double TimeDiff)
    {
        UnityEngine.Debug.Log("Restore " + PowerUpName + " in " + TimeDiff);
        if (TimeDiff == 0)
        {
            if (PowerUpName == "lev5icons_clock")
            {
                if (playerSide == "L")
                {
                    listPowerUp_CLOCK_Left.Add(ppPowerUp);
                }
                else
                {
                    listPowerUp_CLOCK_Right.Add(ppPowerUp);
                }
            }
            else if (PowerUpName == "lev5icons_shuttle")
            {
                if (playerSide == "L")
                {
                    listPowerUp_SHUTTLE_Left.Add(ppPowerUp);
                }
                else
                {
                    listPowerUp_SHUTTLE_Right.Add(ppPowerUp);
                }
            }

            // 5 s here must match the 5 used when the remaining time is computed on resume.
            TimeDiff = 5;
        }

        // Compared after the wait to tell whether the resume code has taken this entry over.
        System.DateTime StartTime = ppPowerUp.StartTime;
        yield return new WaitForSeconds((float)TimeDiff);

        // The speed is given back only while play is running. Otherwise the entry stays listed and
        // is restarted with its leftover time on unpause. Once restarted, its StartTime is new, and
        // the coroutine that was waiting before leaves it to the restarted one.
        if (!bGameOver && !PowerUpNotificationShow && !bGamePaused && ppPowerUp.StartTime == StartTime)
        {
            UnityEngine.Debug.Log("Restored " + PowerUpName + " in " + TimeDiff);

            // The sound marks the end of the effect.
            audioSrc.PlayOneShot(pause_sound);

            if (playerSide == "L")
            {
                // remove from list
                if (PowerUpName == "lev5icons_clock")
                {
                    listPowerUp_CLOCK_Left.Remove(ppPowerUp);
                }
                else if (PowerUpName == "lev5icons_shuttle")
                {
                    listPowerUp_SHUTTLE_Left.Remove(ppPowerUp);
                }

                // Delta is what was added, 1 or -0.5, so subtracting it undoes the change. The new
                // speed is then pushed to the half's active objects.
                ScrollingSpeed_Left -= Delta;
                SetScrollingSpeed(ScrollingSpeed_Left, ScreenSide.Left);
            }
            else if (playerSide == "R")
            {
                // remove from list
                if (PowerUpName == "lev5icons_clock")
                {
                    listPowerUp_CLOCK_Right.Remove(ppPowerUp);
                }
                else if (PowerUpName == "lev5icons_shuttle")
                {
                    listPowerUp_SHUTTLE_Right.Remove(ppPowerUp);
                }

                ScrollingSpeed_Right -= Delta;
                SetScrollingSpeed(ScrollingSpeed_Right, ScreenSide.Right);
            }

            UnityEngine.Debug.Log("RES L " + ScrollingSpeed_Left + " - R " + ScrollingSpeed_Right);
        }
        else
        {
            UnityEngine.Debug.Log("No RESTORE");
        }
    }

    /// <summary>
    /// Plays the shield-lost sound. No other state changes here.
    /// </summary>
    public void PowerUp_Shield_Deactivated()
    {
        audioSrc.PlayOneShot(shield_deactivated_sound);
    }

    /// <summary>
    /// The notification halts scrolling and music and sets PowerUpNotificationShow, which blocks
    /// input, spawning and the timers until the countdown after HidePowerUpNotification ends. As
    /// at a pause, the timed effects get their end times stamped, and the countdown restarts them.
    /// </summary>
    public void Show_PowerUp_Notification(Sprite PowerUpSprite)
    {
        // The notification below halts play; these steps stop music and motion and stamp the timed
        // effects before the flag is set.
        audioSrc.PlayOneShot(achievement_sound);

        BackgroundMusic.Pause();
        SetScrolling_StartStop(true);
        // Stamps EndTime on every listed effect so that CountDown can later restart each with its
        // remaining time.
        Manage_PowerUp_Restarting_onPause();

        PowerUpNotificationName = PowerUpSprite.name;
        PowerUpNotificationImage.GetComponent<Image>().sprite = PowerUpSprite;

        string txtPowerUp = "TODO!";
        // Green by default. Some power-ups switch it to orange or red below.
        PowerUpNotificationBackGround.GetComponent<Image>().color = PowerUp_GreenColor;

        switch (PowerUpSprite.name.ToLower())
        {
            case "lev5icons_point":
                {
                    txtPowerUp = Lev5UtilityScript.Get_Translation_Value("PowerUp5");
                    break;
                }
            case "lev5icons_lock":
                {
                    txtPowerUp = Lev5UtilityScript.Get_Translation_Value("PowerUp6");
                    PowerUpNotificationBackGround.GetComponent<Image>().color = PowerUp_OrangeColor;
                    break;
                }
            case "lev5icons_bolt":
                {
                    txtPowerUp = Lev5UtilityScript.Get_Translation_Value("PowerUp7");
                    break;
                }
            case "lev5icons_trafficlight":
                {
                    txtPowerUp = Lev5UtilityScript.Get_Translation_Value("PowerUp8");
                    break;
                }
            case "lev5icons_cloud":
                {
                    txtPowerUp = Lev5UtilityScript.Get_Translation_Value("PowerUp9");
                    PowerUpNotificationBackGround.GetComponent<Image>().color = PowerUp_OrangeColor;
                    break;
                }
            case "lev5icons_flag":
                {
                    txtPowerUp = Lev5UtilityScript.Get_Translation_Value("PowerUp10");
                    break;
                }
            case "lev5icons_signs":
                {
                    txtPowerUp = Lev5UtilityScript.Get_Translation_Value("PowerUp11");
                    PowerUpNotificationBackGround.GetComponent<Image>().color = PowerUp_RedColor;
                    break;
                }
            case "lev5icons_dead":
                {
                    txtPowerUp = Lev5UtilityScript.Get_Translation_Value("PowerUp12");
                    PowerUpNotificationBackGround.GetComponent<Image>().color = PowerUp_RedColor;
                    break;
                }
            case "lev5icons_point10":
                {
                    txtPowerUp = Lev5UtilityScript.Get_Translation_Value("PowerUp13");
                    PowerUpNotificationBackGround.GetComponent<Image>().color = PowerUp_GreenColor;
                    break;
                }
            case "lev5icons_nopoints10":
                {
                    txtPowerUp = Lev5UtilityScript.Get_Translation_Value("PowerUp14");
                    PowerUpNotificationBackGround.GetComponent<Image>().color = PowerUp_RedColor;
                    break;
                }
        }

        PowerUpNotificationText.text = txtPowerUp;
        PowerUpNotification.SetActive(true);
        PowerUpNotificationShow = true;
        // Cancels a notification countdown already in progress, so this notification stays up
        // until HidePowerUpNotification starts a new one.
        bCountDown = false;
    }

    /// <summary>
    /// Ends the round: stops music, shows the panel, sets bGameOver and freezes all objects. It
    /// then saves and posts the mode's record and shows an interstitial when online without the
    /// purchase.
    /// </summary>
    public void GameOver()
    {
        BackgroundMusic.Stop();

        GameOverPanel.SetActive(true);
        // From here on, spawning, input, timing and every restore coroutine stop.
        bGameOver = true;

        audioSrc.PlayOneShot(gameoversound);
        SetScrolling_StartStop(true);

        switch (GameType)
        {
            case enumGameType.Arcade:
                {
                    // The record is saved only when beaten, and the stored key is what Start and
                    // ShowRecordLineIfNeeded read next time.
                    if (CurrentScore > CurrentRecord)
                    {
                        PlayerPrefs.SetInt("RecordScore", CurrentScore);
                        CurrentRecord = CurrentScore;
                        Lev5UtilityScript.GoogleAnalytics_AddEvent("Record", "NewRecord: " + CurrentScore);
                        if (savedLanguage == "it")
                        {
                            BestLabel.text = "Record: " + CurrentScore;
                        }
                        else
                        {
                            BestLabel.text = "Best: " + CurrentScore;
                        }
                    }
                    else
                    {
                        if (savedLanguage == "it")
                        {
                            BestLabel.text = "Record: " + CurrentRecord;
                        }
                        else
                        {
                            BestLabel.text = "Best: " + CurrentRecord;
                        }
                        Lev5UtilityScript.GoogleAnalytics_AddEvent("GameOver", "CurrentScore: " + CurrentScore);
                    }
                    Lev5UtilityScript.SavePoints(CurrentScore);
                    // Refreshes the score labels. CurrentRecord now equals the score when it was
                    // beaten, so the record label shows it.
                    UpdateScore(0, 0);

                    if (IsNetworkUP())
                    {
                        // Posts the best score, not this run's score.
                        Lev5UtilityScript.GooglePlay_PostScore(GameType, CurrentRecord);
                    }
                    break;
                }

            case enumGameType.Timeattack:
                {
                    // Times are compared in milliseconds, the unit stored under
                    // "RecordScore_TimeAttack".
                    if (CurrentTime > CurrentTimeRecord)
                    {
                        PlayerPrefs.SetInt("RecordScore" + gameTypeAppend, CurrentTime);
                        CurrentTimeRecord = CurrentTime;

                        Lev5UtilityScript.GoogleAnalytics_AddEvent("Record" + gameTypeAppend, "NewRecord: " + CurrentTime);

                        TimeSpan tsRecord = TimeSpan.FromMilliseconds(CurrentTime);

                        if (savedLanguage == "it")
                        {
                            BestLabel.text = "Record: " + Lev5UtilityScript.FormatTime(tsRecord);
                        }
                        else
                        {
                            BestLabel.text = "Best: " + Lev5UtilityScript.FormatTime(tsRecord);
                        }
                    }
                    else
                    {
                        TimeSpan ts1 = TimeSpan.FromMilliseconds(CurrentTimeRecord);
                        if (savedLanguage == "it")
                        {
                            BestLabel.text = "Record: " + Lev5UtilityScript.FormatTime(ts1);
                        }
                        else
                        {
                            BestLabel.text = "Best: " + Lev5UtilityScript.FormatTime(ts1);
                        }
                        Lev5UtilityScript.GoogleAnalytics_AddEvent("GameOver" + gameTypeAppend, "CurrentScore: " + CurrentTime);
                    }

                    if (IsNetworkUP())
                    {
                        // The record is posted in hundredths of a second by integer division:
                        // 12,345 ms is posted as 1234.
                        Lev5UtilityScript.GooglePlay_PostScore(GameType, CurrentTimeRecord / 10);
                    }
                    break;
                }
        }
        if (IsNetworkUP() && IsNoADS())
        {
            Lev5BannerScript.Show_Interstitial();
        }
    }

    /// <summary>
    /// Resume countdown after a notification. Each frame it hides the notification, counts timeLeft
    /// down by frame time and shows the rounded seconds, or the "Go" text at 0. At zero or below it
    /// releases scrolling, clears PowerUpNotificationShow and restarts the timed effects.
    /// Notifications arise only in Arcade, so no stopwatch is restarted here.
    /// </summary>
    private void CountDown()
    {
        PowerUpNotification.SetActive(false);

        // Uses scaled frame time, so the countdown stalls while Space holds timeScale at 0.
        timeLeft -= Time.deltaTime;
        // Mathf.Round gives "3" at 2.6, "1" at 1.4 and "0" from just under 0.5, which is when "Go"
        // appears. Halves round to even, so 2.5 shows "2".
        string leftValue = Mathf.Round(timeLeft).ToString();

        if (leftValue == "0")
        {
            CountDownLabel.text = Lev5UtilityScript.Get_Translation_Value("Go");

            // isActiveAndEnabled is false when music is switched off, so off stays silent.
            if (!BackgroundMusic.isPlaying && BackgroundMusic.isActiveAndEnabled)
            {
                BackgroundMusic.Play();
            }
        }
        else
        {
            CountDownLabel.text = leftValue;
        }
        CountDownLabel.gameObject.SetActive(true);

        if (timeLeft <= 0f)
        {
            bCountDown = false;
            timeLeft = 3.0f;

            CountDownLabel.gameObject.SetActive(false);
            SetScrolling_StartStop(false);
            PowerUpNotificationShow = false;
            // Runs after the flag is cleared. The new restore coroutines check the flags only when
            // their waits end.
            Manage_PowerUp_Restarting_onUnPause();
        }
    }

    /// <summary>
    /// Resume countdown after a pause. It counts and displays like CountDown, then hands over to
    /// UnPauseGameAfterCountDown. bGamePaused stays true meanwhile, so nothing spawns during the
    /// count.
    /// </summary>
    private void CountDownPause()
    {
        timeLeft -= Time.deltaTime;
        string leftValue = Mathf.Round(timeLeft).ToString();

        if (leftValue == "0")
        {
            CountDownLabel.text = Lev5UtilityScript.Get_Translation_Value("Go");

            if (!BackgroundMusic.isPlaying && BackgroundMusic.isActiveAndEnabled)
            {
                BackgroundMusic.Play();
            }
        }
        else
        {
            CountDownLabel.text = leftValue;
        }

        CountDownLabel.gameObject.SetActive(true);

        if (timeLeft <= 0f)
        {
            bCountDownPause = false;
            timeLeft = 3.0f;

            CountDownLabel.gameObject.SetActive(false);
            UnPauseGameAfterCountDown();
        }
    }

    /// <summary>
    /// Per-frame driver. In order it handles TimeAttack timing, Escape to pause, the Q, P and Space
    /// keys, any running countdown, touch or mouse input and spawning on each half.
    /// </summary>
    private void Update()
    {
        // Timing also waits for timeScale 1, so the clock does not advance while Space has frozen
        // time.
        if (!bGameOver && !PowerUpNotificationShow && !bGamePaused && Time.timeScale == 1f)
        {
            switch (GameType)
            {
                case enumGameType.Arcade:
                    break;

                case enumGameType.Timeattack:
                    UpdateTime();
                    break;
            }
        }

        // Escape reaches the pause menu through the object tagged "Canvas". It is ignored after
        // game over, during a notification or while time is frozen.
        if (!bGameOver && !PowerUpNotificationShow && Time.timeScale == 1f &&
            Input.GetKeyDown(KeyCode.Escape))
        {
            var Canvas = GameObject.FindGameObjectWithTag("Canvas");
            if (Canvas != null)
            {
                Canvas.GetComponent<Lev5MenuScript>().PauseGame();
            }
        }

        // Q, P and Space are read whatever the pause and game-over flags say; MovePlayer checks
        // only whether the player can move.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            MovePlayer(ScreenSide.Left);
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            MovePlayer(ScreenSide.Right);
        }

        // timeScale 0 also stalls WaitForSeconds coroutines and the countdowns, because both use
        // scaled time.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (Time.timeScale == 1f)
            { Time.timeScale = 0f; }
            else
            { Time.timeScale = 1f; }
        }

        if (bCountDown)
        {
            CountDown();
        }

        if (bCountDownPause)
        {
            CountDownPause();
        }

        if (!bGameOver && !PowerUpNotificationShow && !bGamePaused)
        {
            if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
            {
                int i = 0;

                //loop over every touch found
                while (i < Input.touchCount)
                {
                    // Only touches that start this frame move a player, once per touch, so several
                    // fingers can move both players in the same frame.
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        // IsPointerOverUI returns true unless the finger is over a UI object while
                        // some UI object is selected, so taps on the playfield get through.
                        if (IsPointerOverUI(Input.GetTouch(i).fingerId))
                        {
                            checkTouch(Input.GetTouch(i).position);
                        }
                    }
                    ++i;
                }
            }
            else if (platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.WindowsWebPlayer || platform == RuntimePlatform.OSXWebPlayer)
            {
                // Same rule for the mouse, which needs no finger id.
                if (Input.GetMouseButtonDown(0) && IsPointerOverUI())
                {
                    checkTouch(Input.mousePosition);
                }
            }
        }

        // Spawning runs at most once per half per frame. It skips a half with an active traffic
        // light and waits until that half has a last object.
        if (!bGameOver && !PowerUpNotificationShow && !bGamePaused)
        {
            if (LastBranch_Left != null && listPowerUp_STOP_Left.Count == 0)
            {
                // Example: bottom edge -5 and gap 0.8 with the last object at y -4.1 gives -4.9 >
                // -5, so the next object spawns. Both halves use the bottom-left corner's y.
                if (LastBranch_Left.transform.position.y - NextBranchDistance_Left > BottomLeftCameraPos.y)
                {
                    GenerateRandomBranches(ScreenSide.Left, Direction.ScrollDown);
                    // Each spawn draws a fresh gap, so spacing varies between objects.
                    NextBranchDistance_Left = UnityEngine.Random.RandomRange(0.3f, 1.4f);
                }
            }

            if (LastBranch_Right != null && listPowerUp_STOP_Right.Count == 0)
            {
                if (LastBranch_Right.transform.position.y - NextBranchDistance_Right > BottomLeftCameraPos.y)
                {
                    GenerateRandomBranches(ScreenSide.Right, Direction.ScrollDown);
                    NextBranchDistance_Right = UnityEngine.Random.RandomRange(0.3f, 1.4f);
                }
            }
        }
    }

    private bool IsPointerOverUI(int fingerId)
    {
        UnityEngine.EventSystems.EventSystem system = UnityEngine.EventSystems.EventSystem.current;
        // The negation makes true mean "go ahead": the tap passes unless it is over a UI object
        // and a UI object is selected.
        return !(system.IsPointerOverGameObject(fingerId) && system.currentSelectedGameObject != null);
    }

    private bool IsPointerOverUI()
    {
        UnityEngine.EventSystems.EventSystem system = UnityEngine.EventSystems.EventSystem.current;
        return !(system.IsPointerOverGameObject() && system.currentSelectedGameObject != null);
    }

    /// <summary>
    /// Only starts the countdown. Play resumes, and the notification flag clears, when CountDown
    /// reaches zero.
    /// </summary>
    public void HidePowerUpNotification()
    {
        bCountDown = true;
    }

    /// <summary>
    /// Halts play: stops the TimeAttack stopwatches, cancels a resume countdown already running,
    /// stamps the timed effects, pauses music and particles, sets bGamePaused and freezes all
    /// objects.
    /// </summary>
    public void PauseGame()
    {
        switch (GameType)
        {
            case enumGameType.Arcade:
                break;

            case enumGameType.Timeattack:
                GameTimer.Stop();
                GameTimerGap.Stop();
                break;
        }

        CountDownLabel.gameObject.SetActive(false);
        // Pausing again during the resume countdown throws that countdown away; the next
        // UnPauseGame starts a new one from 3.
        bCountDownPause = false;

        // Effects whose 5 s end during the pause see bGamePaused and stay listed, so the resume
        // code can restart them.
        Manage_PowerUp_Restarting_onPause();

        // Pausing only when music is on keeps a disabled AudioSource untouched.
        if (isMusicEnabled == 1)
        {
            BackgroundMusic.Pause();
        }

        PlayerLeftScript.ParticleObject.Pause();
        PlayerRightScript.ParticleObject.Pause();

        bGamePaused = true;
        SetScrolling_StartStop(true);

        CurrentScoreBackGroundPanel.SetActive(true);
    }

    private void Manage_PowerUp_Restarting_onPause()
    {
        UpdateEndTime_PowerUp(listPowerUp_STOP_Left);
        UpdateEndTime_PowerUp(listPowerUp_STOP_Right);

        UpdateEndTime_PowerUp(listPowerUp_CLOCK_Left);
        UpdateEndTime_PowerUp(listPowerUp_CLOCK_Right);

        UpdateEndTime_PowerUp(listPowerUp_SHUTTLE_Left);
        UpdateEndTime_PowerUp(listPowerUp_SHUTTLE_Right);
    }

    /// <summary>
    /// Records the pause moment on each listed effect. An empty list is left unchanged.
    /// </summary>
    private void UpdateEndTime_PowerUp(List<Lev5PowerUp_RestartingInfo> listPowerUp)
    {
        if (listPowerUp.Count > 0)
        {
            foreach (var item in listPowerUp)
            {
                item.EndTime = System.DateTime.Now;
            }
        }
    }

    /// <summary>
    /// Restarts every listed timed effect with its remaining time. The remaining time is 5 minus
    /// the seconds between StartTime and the stamped EndTime, with a floor of 0.1. StartTime is
    /// then reset so any older coroutine still waiting leaves the entry alone. For example, a clock
    /// collected 3.2 s before a pause resumes with 1.8 s left, and one that ran 5 s or more resumes
    /// with 0.1 s.
    /// </summary>
    private void Manage_PowerUp_Restarting_onUnPause()
    {
        if (listPowerUp_STOP_Left.Count > 0)
        {
            foreach (var item in listPowerUp_STOP_Left)
            {
                double newTimeDiff = (item.EndTime - item.StartTime).TotalSeconds;
                newTimeDiff = 5 - newTimeDiff;
                // The floor also keeps the value nonzero. A coroutine started with 0 would add the
                // entry to the list being iterated right now, because StartCoroutine runs up to
                // the first yield at once, and changing a list inside foreach throws.
                if (newTimeDiff <= 0)
                {
                    newTimeDiff = 0.1;
                }
                // Reset before the coroutine starts, so the snapshot it takes is this new time.
                item.StartTime = System.DateTime.Now;

                UnityEngine.Debug.Log("DIFF: " + newTimeDiff);
                // STOP entries are tied to the half's own player. The clock and shuttle loops
                // below pass their constant as Delta, the same amount GetPowerUp added.
                StartCoroutine(PowerUp_RestoreDefaultScrollingSpeed(PlayerLeft.GetComponent<Lev5PlayerScript>(), item, newTimeDiff));
            }
        }

        if (listPowerUp_STOP_Right.Count > 0)
        {
            foreach (var item in listPowerUp_STOP_Right)
            {
                double newTimeDiff = (item.EndTime - item.StartTime).TotalSeconds;
                newTimeDiff = 5 - newTimeDiff;
                if (newTimeDiff <= 0)
                {
                    newTimeDiff = 0.1;
                }
                item.StartTime = System.DateTime.Now;

                UnityEngine.Debug.Log("DIFF: " + newTimeDiff);
                StartCoroutine(PowerUp_RestoreDefaultScrollingSpeed(PlayerRight.GetComponent<Lev5PlayerScript>(), item, newTimeDiff));
            }
        }

        if (listPowerUp_CLOCK_Left.Count > 0)
        {
            foreach (var item in listPowerUp_CLOCK_Left)
            {
                double newTimeDiff = (item.EndTime - item.StartTime).TotalSeconds;
                newTimeDiff = 5 - newTimeDiff;
                if (newTimeDiff <= 0)
                {
                    newTimeDiff = 0.1;
                }
                item.StartTime = System.DateTime.Now;

                UnityEngine.Debug.Log("DIFF: " + newTimeDiff);
                StartCoroutine(PowerUp_RestoreSpeed("L", ScrollingSpeed_Clock, item.PowerUpName, item, newTimeDiff));
            }
        }

        if (listPowerUp_CLOCK_Right.Count > 0)
        {
            foreach (var item in listPowerUp_CLOCK_Right)
            {
                double newTimeDiff = (item.EndTime - item.StartTime).TotalSeconds;
                newTimeDiff = 5 - newTimeDiff;
                if (newTimeDiff <= 0)
                {
                    newTimeDiff = 0.1;
                }
                item.StartTime = System.DateTime.Now;

                UnityEngine.Debug.Log("DIFF: " + newTimeDiff);
                StartCoroutine(PowerUp_RestoreSpeed("R", ScrollingSpeed_Clock, item.PowerUpName, item, newTimeDiff));
            }
        }

        if (listPowerUp_SHUTTLE_Left.Count > 0)
        {
            foreach (var item in listPowerUp_SHUTTLE_Left)
            {
                double newTimeDiff = (item.EndTime - item.StartTime).TotalSeconds;
                newTimeDiff = 5 - newTimeDiff;
                if (newTimeDiff <= 0)
                {
                    newTimeDiff = 0.1;
                }
                item.StartTime = System.DateTime.Now;

                UnityEngine.Debug.Log("DIFF: " + newTimeDiff);
                StartCoroutine(PowerUp_RestoreSpeed("L", ScrollingSpeed_Shuttle, item.PowerUpName, item, newTimeDiff));
            }
        }

        if (listPowerUp_SHUTTLE_Right.Count > 0)
        {
            foreach (var item in listPowerUp_SHUTTLE_Right)
            {
                double newTimeDiff = (item.EndTime - item.StartTime).TotalSeconds;
                newTimeDiff = 5 - newTimeDiff;
                if (newTimeDiff <= 0)
                {
                    newTimeDiff = 0.1;
                }
                item.StartTime = System.DateTime.Now;

                UnityEngine.Debug.Log("DIFF: " + newTimeDiff);
                StartCoroutine(PowerUp_RestoreSpeed("R", ScrollingSpeed_Shuttle, item.PowerUpName, item, newTimeDiff));
            }
        }
    }

    /// <summary>
    /// Starts the resume countdown after a pause. Play itself resumes in UnPauseGameAfterCountDown
    /// once CountDownPause reaches zero.
    /// </summary>
    public void UnPauseGame()
    {
        CurrentScoreBackGroundPanel.SetActive(false);
        timeLeft = 3.0f;
        bCountDownPause = true;
    }

    /// <summary>
    /// Resumes after the pause countdown: restarts the TimeAttack stopwatches, the timed effects,
    /// music and particles, then clears bGamePaused and releases all objects.
    /// </summary>
    public void UnPauseGameAfterCountDown()
    {
        switch (GameType)
        {
            case enumGameType.Arcade:
                break;

            case enumGameType.Timeattack:
                GameTimer.Start();
                GameTimerGap.Start();
                break;
        }

        // Runs while bGamePaused is still set. The new coroutines read the flags only when their
        // waits end, by which time it is cleared.
        Manage_PowerUp_Restarting_onUnPause();

        if (isMusicEnabled == 1)
        {
            BackgroundMusic.Play();
        }

        PlayerLeftScript.ParticleObject.Play();
        PlayerRightScript.ParticleObject.Play();

        bGamePaused = false;
        SetScrolling_StartStop(false);
    }

    /// <summary>
    /// Each button label names the action a press would take, so "DisableAudio" shows while audio
    /// is on.
    /// </summary>
    private void Check_Audio_Music()
    {
        if (isAudioEnabled == 1)
        {
            PauseAudioTextUI.text = Lev5UtilityScript.Get_Translation_Value("DisableAudio");
        }
        else
        {
            PauseAudioTextUI.text = Lev5UtilityScript.Get_Translation_Value("EnableAudio");
        }

        if (isMusicEnabled == 1)
        {
            PauseMusicTextUI.text = Lev5UtilityScript.Get_Translation_Value("DisableMusic");
        }
        else
        {
            PauseMusicTextUI.text = Lev5UtilityScript.Get_Translation_Value("EnableMusic");
        }
    }

    /// <summary>
    /// Toggles the effects AudioSource, which silences every PlayOneShot sound, updates the button
    /// label and saves the choice for the next run.
    /// </summary>
    public void EnableDisable_Audio()
    {
        if (isAudioEnabled == 1)
        {
            isAudioEnabled = 0;
            gameObject.GetComponent<AudioSource>().enabled = false;
            PauseAudioTextUI.text = Lev5UtilityScript.Get_Translation_Value("EnableAudio");
        }
        else
        {
            isAudioEnabled = 1;
            gameObject.GetComponent<AudioSource>().enabled = true;
            PauseAudioTextUI.text = Lev5UtilityScript.Get_Translation_Value("DisableAudio");
        }

        PlayerPrefs.SetInt("Audio", isAudioEnabled);
    }

    /// <summary>
    /// Toggles the music component and saves the choice. A later countdown plays it again only when
    /// it is enabled.
    /// </summary>
    public void EnableDisable_Music()
    {
        if (isMusicEnabled == 1)
        { 
            BackgroundMusic.enabled = false;
            isMusicEnabled = 0;
            PauseMusicTextUI.text = Lev5UtilityScript.Get_Translation_Value("EnableMusic");
        }
        else
        { 
            BackgroundMusic.enabled = true;
            isMusicEnabled = 1;
            PauseMusicTextUI.text = Lev5UtilityScript.Get_Translation_Value("DisableMusic");
        }

        PlayerPrefs.SetInt("Music", isMusicEnabled);
    }

    /// <summary>
    /// Moves the player of the tapped half to that half's other lane. The tap is converted to world
    /// space, and with inverted controls its x is mirrored first. For example, inverted, a tap at
    /// world x -1.5 is read as 1.5 and moves the right player.
    /// </summary>
    private void checkTouch(Vector2 Touchpos)
    {
        Vector3 wp;
        wp = new Vector3();

        Vector3 PointerWorld = Camera.main.ScreenToWorldPoint(Touchpos);
        Vector2 tPos2D = new Vector2(PointerWorld.x, PointerWorld.y);

        if (InvertControls)
        {
            tPos2D.x = tPos2D.x * -1;
        }

        // World x 0 is the centre line between the halves, the same x as the inner branch
        // positions 2 and 3.
        if (tPos2D.x > 0f)
        {
            // RIGHT CONTROL
            Lev5PlayerScript playerScript = PlayerRight.GetComponent<Lev5PlayerScript>();

            if (playerScript.CanPlayerMove())
            {
                // Flips the tilt sign so that successive moves lean the player in alternating
                // directions.
                PosMinusR *= -1;

                wp = PlayerRight.transform.position;
                // The flag and ScreenPos change together. ScreenPos is the lane the bolt power-up
                // reads to choose which branches to clear.
                if (PlayerRightPos == 1)
                {
                    PlayerRightPos = 0;
                    wp.x = 0.9f;
                    playerScript.ScreenPos = "L";
                }
                else
                {
                    PlayerRightPos = 1;
                    wp.x = 2.1f;
                    playerScript.ScreenPos = "R";
                }

                // The move spring-eases over 0.25 s, and the tilt over 0.1 s.
                iTween.MoveTo(PlayerRight, iTween.Hash("position", wp, "easeType", "spring", "time", 0.25f));
                iTween.RotateTo(PlayerRight, iTween.Hash("z", PosMinusR * 20f, "easeType", "spring", "time", 0.1f, "onComplete", "onPlayerAnimationEnd"));
            }
        }
        else
        {
            // LEFT CONTROL
            Lev5PlayerScript playerScript = PlayerLeft.GetComponent<Lev5PlayerScript>();

            if (playerScript.CanPlayerMove())
            {
                PosMinusL *= -1;

                wp = PlayerLeft.transform.position;

                if (PlayerLeftPos == 1)
                {
                    PlayerLeftPos = 0;
                    wp.x = -2.1f;
                    playerScript.ScreenPos = "L";
                }
                else
                {
                    wp.x = -0.9f;
                    PlayerLeftPos = 1;
                    playerScript.ScreenPos = "R";
                }

                iTween.MoveTo(PlayerLeft, iTween.Hash("position", wp, "easeType", "spring", "time", 0.25f));
                iTween.RotateTo(PlayerLeft, iTween.Hash("z", PosMinusL * 20f, "easeType", "spring", "time", 0.1f, "onComplete", "onPlayerAnimationEnd"));
            }
        }
    }

    /// <summary>
    /// Keyboard version of checkTouch, reached from the Q and P keys in Update. The side comes from
    /// the key, so inverted controls do not apply. The lane flip, tilt and ScreenPos update are the
    /// same as for a tap.
    /// </summary>
    private void MovePlayer(ScreenSide PlayerDirection)
    {
        Vector3 wp;
        wp = new Vector3();

        if (PlayerDirection == ScreenSide.Right)
        {
            Lev5PlayerScript playerScript = PlayerRight.GetComponent<Lev5PlayerScript>();

            if (playerScript.CanPlayerMove())
            {
                PosMinusR *= -1;

                wp = PlayerRight.transform.position;
                if (PlayerRightPos == 1)
                {
                    PlayerRightPos = 0;
                    wp.x = 0.9f;
                    playerScript.ScreenPos = "L";
                }
                else
                {
                    PlayerRightPos = 1;
                    wp.x = 2.1f;
                    playerScript.ScreenPos = "R";
                }

                iTween.MoveTo(PlayerRight, iTween.Hash("position", wp, "easeType", "spring", "time", 0.25f));
                iTween.RotateTo(PlayerRight, iTween.Hash("z", PosMinusR * 20f, "easeType", "spring", "time", 0.1f, "onComplete", "onPlayerAnimationEnd"));
            }
        }
        else
        {
            Lev5PlayerScript playerScript = PlayerLeft.GetComponent<Lev5PlayerScript>();

            if (playerScript.CanPlayerMove())
            {
                PosMinusL *= -1;

                wp = PlayerLeft.transform.position;

                if (PlayerLeftPos == 1)
                {
                    PlayerLeftPos = 0;
                    wp.x = -2.1f;
                    playerScript.ScreenPos = "L";
                }
                else
                {
                    wp.x = -0.9f;
                    PlayerLeftPos = 1;
                    playerScript.ScreenPos = "R";
                }

                iTween.MoveTo(PlayerLeft, iTween.Hash("position", wp, "easeType", "spring", "time", 0.25f));
                iTween.RotateTo(PlayerLeft, iTween.Hash("z", PosMinusL * 20f, "easeType", "spring", "time", 0.1f, "onComplete", "onPlayerAnimationEnd"));
            }
        }
    }
}
