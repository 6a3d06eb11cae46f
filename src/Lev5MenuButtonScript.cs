/*
 * Turns taps on 2D menu items (and mouse clicks in the editor) into menu actions. Update raycasts
 * at each new touch and passes the hit object's name to ExecuteAction. ExecuteAction stores that
 * name, lowercased, in action and starts a camera animation or opens the Google Play screens. When
 * the animation finishes, onEndAnimation reads action to pick what happens next: load a scene,
 * quit, or play the next animation. ExecuteAction must therefore run before onEndAnimation, and
 * both rely on cameraScript, which is taken from the main camera in Start.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class Lev5MenuButtonScript : MonoBehaviour
{
    public GameObject LoadingPanelUI;
    public Text LoadingProgressUI;
    public string action;

    /// <summary>
    /// Update uses this reference without a null check, so the main camera must carry a
    /// Lev5MainSceneScript.
    /// </summary>
    private Lev5MainSceneScript cameraScript;
    private bool bExecutingAction = false;

    void Start()
    {
        this.cameraScript = Camera.main.GetComponent<Lev5MainSceneScript>();
    }

    void Update()
    {
        // Taps are ignored while the Google Play sign-in panel is open, so menu items behind it
        // cannot fire.
        if (this.bExecutingAction == false && cameraScript.GooglePlayPanelUI.activeSelf == false)
        {
            // Every touch that began this frame is handled. Two touches on two items run two
            // actions, and action keeps the later name.
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    // A raycast with a zero direction returns the collider that contains the world
                    // point under the touch.
                    RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position), Vector2.zero);
                    if (hit)
                    {
                        Debug.Log("ExecuteAction");
                        this.ExecuteAction(hit.transform.gameObject.name);
                    }
                }
            }

            // Mouse clicks are only read in the editor.
            if (Application.isEditor)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    var mousePoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                    RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(mousePoint), Vector2.zero);
                    if (hit)
                    {
                        this.ExecuteAction(hit.transform.gameObject.name);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Names are compared in lowercase, so an object named "MenuStart" matches "menustart". A name
    /// with no matching case still overwrites action and does nothing else.
    /// </summary>
    private void ExecuteAction(string menuName)
    {
        this.bExecutingAction = true;

        // onEndAnimation reads this stored value later, after the animation ends.
        this.action = menuName.ToLower();
        switch (menuName.ToLower())
        {
            case "menustart":
                this.cameraScript.StartAnimation();
                break;
            case "menupowerups":
                this.cameraScript.StartAnimation();
                break;
            case "menucredits":
                this.cameraScript.StartAnimation();
                break;
            // There are three states. If authenticated, the leaderboard opens and the
            // still-loading notice is hidden. If authentication is in progress, only the notice is
            // shown. Otherwise the sign-in panel opens, which also blocks input in Update.
            case "menuleaderboard":
				if (Lev5GPlayManager.Instance.Authenticated)
				{
					this.cameraScript.GooglePlayStillLoadingUI.SetActive(false);
					Lev5GPlayManager.Instance.ShowLeaderboardUI();
				}
				else if (Lev5GPlayManager.Instance.Authenticating)
				{
					this.cameraScript.GooglePlayStillLoadingUI.SetActive(true);
				}
				else
				{
		            this.cameraScript.GooglePlayPanelUI.SetActive(true);
				}
                break;
            case "menuchallenges":
                Debug.Log("menu: menuchallenges");
				if (Lev5GPlayManager.Instance.Authenticated)
				{
					this.cameraScript.GooglePlayStillLoadingUI.SetActive(false);
					Lev5UtilityScript.GooglePlay_AcceptFromInbox();
				}
				else if (Lev5GPlayManager.Instance.Authenticating)
				{
					this.cameraScript.GooglePlayStillLoadingUI.SetActive(true);
				}
				else
				{
		            this.cameraScript.GooglePlayPanelUI.SetActive(true);
				}
				break;
			case "menuoption":
                this.cameraScript.StartAnimation();
                break;
            case "menuquit":
                this.cameraScript.StartAnimation();
                break;
            // Both modes play the same animation; onEndAnimation tells them apart by action.
            case "menuarcade":
            case "menutimeattack":
                this.cameraScript.StartGameAnimation();
                break;
            case "menuback":
                // per uscire dalla selezione della modalità di gioco
                this.cameraScript.StartGameAnimation();
                break;
        }

        this.bExecutingAction = false;
    }


    //-----------------------------------------------
    // RICHIAMO DI FUNZIONI DI EVENTI 
    //-----------------------------------------------
    public void oncompleteStartAnimation()
    {
        this.cameraScript.bEndStart = true;
    }
    /// <summary>
    /// The switch has no "menuchallenges" case, so that action does nothing here.
    /// </summary>
    public void onEndAnimation()
    {
        this.cameraScript.bEndStart = true;

        switch (this.action)
        {
            case "menustart":
                this.cameraScript.StartGameTypeAnimation();
                break;
            case "menupowerups":
                StartCoroutine(LoadLevelAsync("Achievements"));
                break;
            case "menucredits":
                StartCoroutine(LoadLevelAsync("Credits"));
                break;
            case "menuoption":
                StartCoroutine(LoadLevelAsync("Options"));
                break;
            case "menuleaderboard":
                break;
            case "menuquit":
                Application.Quit();
                break;
            case "menuarcade":
                // Lev5MenuScript.ShowLeaderboard reads GameType to choose which leaderboard to
                // show.
                PlayerPrefs.SetString("GameType", "Arcade");
                PlayerPrefs.SetInt("RadomSeed", 0);
                StartCoroutine(LoadLevelAsync("PlayerSelection"));
                break;
            case "menutimeattack":
                PlayerPrefs.SetString("GameType", "TimeAttack");
                PlayerPrefs.SetInt("RadomSeed", 0);
                StartCoroutine(LoadLevelAsync("PlayerSelection"));
                break;
            case "menuback":
                this.cameraScript.StartInitialAnimations();
                break;
        }
    }

    IEnumerator LoadLevelAsync(string LevelName)
    {
        this.LoadingPanelUI.SetActive(true);

        AsyncOperation async = Application.LoadLevelAsync(LevelName);
        while (!async.isDone)
        {
            // Unity reports loading progress only up to 0.9 before the scene activates, so it is
            // rescaled. For example, 0.45 / 0.9 × 100 shows "50%", and N0 drops the decimals.
            LoadingProgressUI.text = ((async.progress / 0.9f)*100f).ToString("N0") + "%";
            yield return null;
        }
    }

}
