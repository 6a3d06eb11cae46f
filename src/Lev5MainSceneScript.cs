using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UDebug = UnityEngine.Debug;
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using System;
using UnityEngine.Purchasing;

using UnityEngine.SocialPlatforms;

public class Lev5MainSceneScript : MonoBehaviour
{
public GameObject LoadingPanelUI;
public UnityEngine.UI.Text LoadingProgressUI;

public GameObject BackgroundLeft;
public GameObject BackgroundRight;

public GameObject StartMenu;
public GameObject PowerUpsMenu;
public GameObject LeaderBoardMenu;
public GameObject OptionMenu;
public GameObject QuitMenu;
public GameObject ArcadeMenu;
public GameObject TimeAttackMenu;
public GameObject ChallengeMenu;

public GameObject BackMenu;

public GameObject ScrollingItem1;
public GameObject ScrollingItem2;

public UnityEngine.UI.Text GooglePlayUI;
public GameObject GooglePlayPanelUI;
public GameObject GooglePlayStillLoadingUI;

public GameObject GooglePlayBadgeUI;
public GameObject GooglePlayBadgeNumberUI;

public List<Color> listBackgroundColors;

public bool bEndStart;
bool bTurnDone;
private Sprite[] ShieldNumberSprites;
bool bSecondMenuDisplayed; // Game_1 or Game_2 are currently displayed

// Use this for initialization
void Awake()
    {
    // The aspect is fixed so item positions stay the same on every screen shape.
    Camera.main.aspect = 0.6f;

    GooglePlayPanelUI.SetActive(false);
    GooglePlayBadgeUI.SetActive(false);

    iTween.Init(StartMenu.gameObject);
    iTween.Init(PowerUpsMenu.gameObject);
    iTween.Init(LeaderBoardMenu.gameObject);
    iTween.Init(OptionMenu.gameObject);
    iTween.Init(QuitMenu.gameObject);
    iTween.Init(ScrollingItem1.gameObject);
    iTween.Init(ScrollingItem2.gameObject);

    iTween.Init(ArcadeMenu.gameObject);
    iTween.Init(TimeAttackMenu.gameObject);
    iTween.Init(BackMenu.gameObject);

    // Display texts according the game language
    string GameLanguage = Lev5UtilityScript.Get_Current_Language();
    GameObject[] objs = GameObject.FindGameObjectsWithTag("MenuItems");
    foreach (GameObject g in objs) 
        {
        // Only the sprite whose name ends with the language code stays visible. The match ignores
        // case, so "Start_EN" and "start_en" both match "en".
        if (g.name.ToLower().EndsWith(GameLanguage.ToLower()))
            g.GetComponent<SpriteRenderer>().enabled = true;
        else
            g.GetComponent<SpriteRenderer>().enabled = false;
        }
    
    // Backgrounds for left/right panels
    if (listBackgroundColors.Count > 0)
        {
        BackgroundLeft.GetComponent<SpriteRenderer>().color = listBackgroundColors[UnityEngine.Random.Range(0, listBackgroundColors.Count)];
        // Removing the left colour means the right panel never gets the same one, unless the list
        // holds duplicates. A single colour stays, so both panels get it. The removal also changes
        // the serialized list for the rest of this instance.
        if (listBackgroundColors.Count > 1)
            listBackgroundColors.Remove (BackgroundLeft.GetComponent<SpriteRenderer>().color);
        BackgroundRight.GetComponent<SpriteRenderer>().color = listBackgroundColors[UnityEngine.Random.Range(0, listBackgroundColors.Count)];
        }

    // Menu items moved out of Camera bottom
    Vector3 VectorOut = new Vector3(0, -8, -10);
    // Only these two start below the camera; the other items keep their scene positions before
    // tweening in.
    StartMenu.transform.position = VectorOut;
    PowerUpsMenu.transform.position = VectorOut;

    // Number displayed on the shield badge 
    ShieldNumberSprites = Resources.LoadAll<Sprite>("Themes/Cartoon/text_numbers");
    }

// Use this for initialization
void Start()
    {
    // Must run before any sign-in call made through the utility or Update.
    GooglePlayGames.PlayGamesPlatform.Activate();
    StartInitialAnimations();
    }

// Called when an animation start item entering the screen
public void StartInitialAnimations()
{
    iTween.MoveTo(StartMenu.gameObject, iTween.Hash("y", 2.5, "time", 1.0f, "EaseType", "spring"));

    iTween.MoveTo(PowerUpsMenu.gameObject, iTween.Hash("y", 1.0f, "time", 1.0f, "EaseType", "spring", "delay", 0.6f));
    iTween.MoveTo(LeaderBoardMenu.gameObject, iTween.Hash("y", -0.5f, "time", 1.0f, "EaseType", "spring", "delay", 1.0f));
    iTween.MoveTo(OptionMenu.gameObject, iTween.Hash("y", -2.0f, "time", 1.0f, "EaseType", "spring", "delay", 1.4f));
    // The last item to arrive triggers oncompleteStartAnimation, 2.8 s after start (1.8 s delay
    // plus 1.0 s move).
    iTween.MoveTo(QuitMenu.gameObject, iTween.Hash("y", -4.0f, "time", 1.0f, "EaseType", "spring", "delay", 1.8f, "oncomplete", "oncompleteStartAnimation"));

    // Animation for the scrolling pictures

    // 1536x2752 position=-38.9x 14.2y   -1.53x 2.58y
    Vector3 VectorIn = new Vector3(-1.53f, 2.58f,  20.0f);
    // Each picture travels 120 s (the other 100 s) and back; the different durations keep the two
    // out of sync.
    iTween.MoveTo(ScrollingItem1.gameObject, iTween.Hash("y", VectorIn.y, "x", VectorIn.x, "time", 120.0f, "EaseType", "linear", "delay", 0.0f, "looptype", "pingPong"));

    VectorIn = new Vector3(-38.9f, 14.2f,  20.0f);
    iTween.MoveTo(ScrollingItem2.gameObject, iTween.Hash("y", VectorIn.y, "x", VectorIn.x, "time", 100.0f, "EaseType", "linear", "delay", 0.0f, "looptype", "pingPong"));
    }

// Called when an animation end is triggered between Game_1 and Game_2
public void StartGameTypeAnimation()
{
// Stops remaining tweens so the exiting items do not fight the incoming ones.
iTween.Stop();

    iTween.MoveTo(ArcadeMenu.gameObject, iTween.Hash("y", 2.5, "time", 1.0f, "EaseType", "spring"));
    iTween.MoveTo(TimeAttackMenu.gameObject, iTween.Hash("y", 1.0f, "time", 1.0f, "EaseType", "spring", "delay", 0.6f));
    iTween.MoveTo(BackMenu.gameObject, iTween.Hash("y", -4.0f, "time", 1.0f, "EaseType", "spring", "delay", 1.6f));

    bEndStart = false; // required for the red overlay
    }

public void StartAnimation()
{
// Set before the menus leave so Back stops quitting straight away.
bSecondMenuDisplayed = true;

iTween.Stop();

    iTween.MoveTo(QuitMenu.gameObject, iTween.Hash("y", -8f, "time", 0.5f, "EaseType", "spring"));
    iTween.MoveTo(OptionMenu.gameObject, iTween.Hash("y", -8f, "time", 0.5f, "EaseType", "spring", "delay", 0.2f));
    iTween.MoveTo(LeaderBoardMenu.gameObject, iTween.Hash("y", -8f, "time", 0.5f, "EaseType", "spring", "delay", 0.4f));
    iTween.MoveTo(PowerUpsMenu.gameObject, iTween.Hash("y", -8f, "time", 0.5f, "EaseType", "spring", "delay", 0.6f));
    // StartMenu leaves last, after a 0.8 s delay, so onEndAnimation fires only once every item is
    // off screen.
    iTween.MoveTo(StartMenu.gameObject, iTween.Hash("y", -8, "time", 0.5f, "EaseType", "spring", "delay", 0.8f, "oncomplete", "onEndAnimation"));
}

public void StartGameAnimation()
{
bSecondMenuDisplayed = false;

// Stop finds the tweens through the tween list, so it runs before the list is cleared; that drops
// pending tweens, including delayed ones, so none of them can start after the exit animation
// begins.
iTween.Stop();
iTween.tweens.Clear();

    iTween.MoveTo(BackMenu.gameObject, iTween.Hash("y", -8f, "time", 0.25f, "EaseType", "spring"));
    iTween.MoveTo(TimeAttackMenu.gameObject, iTween.Hash("y", -8f, "time", 0.5f, "EaseType", "spring", "delay", 0.2f));
    // Arcade leaves last, so its completion runs onEndAnimation.
    iTween.MoveTo(ArcadeMenu.gameObject, iTween.Hash("y", -8f, "time", 0.5f, "EaseType", "spring", "delay", 0.4f, "oncomplete", "onEndAnimation"));
}

// For GooglePlay option
public void ClosePopupGooglePlay()
{
GooglePlayPanelUI.SetActive(false);
}

public void SignInGooglePlay()
{
ClosePopupGooglePlay();
Lev5UtilityScript.GooglePlay_CheckStatus();
}

public void CloseWaitingForGooglePlay()
{
GooglePlayStillLoadingUI.SetActive(false);
}

// Update is called once per frame
void Update()
{
// Back only quits from the first menu; while Arcade/TimeAttack are shown it is ignored.
if (Input.GetKeyDown(KeyCode.Escape) && !bSecondMenuDisplayed)
    {
    UDebug.Log("Quit");
    Application.Quit();
    }

// Check GooglePlay status
if (PlayerPrefs.GetString("GooglePlayAuth", "N") == "Y" && !Lev5GPlayManager.Instance.Authenticated)
    {
    Lev5UtilityScript.GooglePlay_CheckStatus();
    }

// Once signed in, the shield badge shows the pending invitations (none hides it)
if (Lev5GPlayManager.Instance.Authenticated && !bTurnDone)
    {
    bTurnDone = true;
    int invitations = Lev5GPlayManager.GetInvitationNumber();
    GooglePlayBadgeUI.SetActive(invitations > 0);
    GooglePlayBadgeNumberUI.GetComponent<SpriteRenderer>().sprite = Array.Find(ShieldNumberSprites, t => t.name == "text_" + Math.Min(invitations, 11));
    }

// Display GooglePlay status
GooglePlayUI.text = "Auth=" + Lev5GPlayManager.Instance.Authenticated + " Ing=" + Lev5GPlayManager.Instance.Authenticating;
}

IEnumerator LoadLevelAsync(string LevelName)
    {
    LoadingPanelUI.SetActive(true);
    // The panel stays active until the new scene replaces this one.
    AsyncOperation async = Application.LoadLevelAsync(LevelName);
    while (!async.isDone)
        {
        // Unity reports progress only up to 0.9 until activation, so dividing by 0.9 maps it to
        // 0-100%; for example progress 0.45 shows "50%".
        LoadingProgressUI.text = (async.progress/0.9f * 100).ToString("N0") + "%";
        yield return null;
        }
    }


}
