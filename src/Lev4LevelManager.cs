/*
 * Stacks twenty boxes with random CrossLine sprites edge to edge below a point 250 pixels above
 * the screen bottom and recycles them through MoveBoxToTheEnd. Meanwhile a timer counts down from
 * 15.9 seconds. Balls call PlayerGotPoints and PlayerDead to change score and lives. Losing all
 * three lives, or the timer reaching 1, stops every line and cannon through StopAll. The best
 * score is kept in PlayerPrefs under "HS".
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Lev4LevelManager : MonoBehaviour
{
    public Text TimeText;
    public Text LifeText;
    public Text PointText;
    public Text HighScoreText;

    public GameObject HSPanel;
    public GameObject GameOverPanel;

    List<GameObject> listLinePrefab = new List<GameObject>();
    public float LineSpeed = 3.0f;
    Sprite[] spritesList = new Sprite[0];
    public string ThemeName = "Geometry";
    float timeLeft = 15.90f;

    int MaxItemsToGenerate = 20;
    int PlayerPoints = 0;
    int PlayerHS = 0;
    int PlayerLives = 3;
    bool GameOver = false;
    /// <summary>
    /// Keeps the high-score panel from showing more than once per scene load, however often the
    /// record is beaten.
    /// </summary>
    bool NewHighScoreDisplayed = false;

    //Audio Game
    AudioSource audioSrc;
    AudioClip gameoversound;
    AudioClip deadsound;
    AudioClip win1pointsound;
    AudioClip win2pointsound;
    AudioClip recordsound;

    // Use this for initialization
    void Start()
    {
        gameoversound = Resources.Load("Audio/Effects/gameover_sound") as AudioClip;
        deadsound = Resources.Load("Audio/Effects/point") as AudioClip;
        win1pointsound = Resources.Load("Audio/Effects/pop") as AudioClip;
        win2pointsound = Resources.Load("Audio/Effects/audio_point2") as AudioClip;
        recordsound = Resources.Load("Audio/Effects/record") as AudioClip;
        audioSrc = GetComponent<AudioSource>();

        //Starting condition
        GameOverPanel.SetActive(false);
        HSPanel.SetActive(false);
        PlayerPrefs.SetInt("Lives", PlayerLives);
        PlayerHS = PlayerPrefs.GetInt("HS", 0);
        PointText.text = PlayerPoints.ToString("N0");


        ThemeName = "CrossLine";
        spritesList = Resources.LoadAll<Sprite>("Themes/" + ThemeName);
        Debug.Log("Theme:" + ThemeName + " (" + spritesList.Length + ")");

        if (listLinePrefab.Count == 0)
        {
            float MinimumSize = 0;
            float sizediv2 = 0;
            Vector3 pos = new Vector3();
            for (int i = 1; i <= MaxItemsToGenerate; i++)
            {
                // The loaded prefab asset itself gets this manager and a new style before cloning,
                // so each clone keeps the sprite and collider chosen in its own iteration.
                GameObject go = Resources.Load("Prefab/LinePrefab4") as GameObject;
                Lev4LinePrefab script = go.GetComponent<Lev4LinePrefab>();
                script.manager = this;

                DefineNewBoxStyle(go);

                #region FIRST_OR_NOT
                if (i == 1)
                {
                    // pos lives outside the loop, so every later box keeps this first x and z and
                    // only changes y.
                    pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, 250.0f, Camera.main.nearClipPlane));
                    MinimumSize = pos.y;
                }
                else
                {
                    float BoxSize = go.GetComponent<SpriteRenderer>().bounds.size.y;
                    // Centres are spaced by half this box's height plus half the previous one's,
                    // so edges meet. After a box 2.56 high at Y0, a box 5.12 high goes to Y0 -
                    // (1.28 + 2.56) = Y0 - 3.84.
                    MinimumSize -= (BoxSize * 0.5f) + sizediv2;
                    pos.y = MinimumSize;
                }
                sizediv2 = go.GetComponent<SpriteRenderer>().bounds.size.y * 0.5f;
                #endregion
                pos.z = 0;

                GameObject inst = Instantiate(go, pos, Quaternion.identity) as GameObject;
                // Clones stay inactive until the loop ends, so none runs Update or physics
                // callbacks before all are placed and listed.
                inst.SetActive(false);

                inst.name = "LinePrefab_" + i;

                listLinePrefab.Add(inst);

            }

            foreach (GameObject line in listLinePrefab)
            {
                line.SetActive(true);
            }
        }
    }

    public void PlayerDead()
    {
        // The guard keeps lives from going below zero, and the panel appears once the count is
        // zero.
        if (PlayerLives >= 1)
        {
            audioSrc.PlayOneShot(deadsound);
            PlayerLives--;
            LifeText.text = PlayerLives.ToString();
        }
        if (PlayerLives == 0)
        {
            ShowGameOver();
        }
    }

    public void PlayerGotTime(float NewTimeWin)
    {
        Debug.Log("You've Got +" + NewTimeWin);
        timeLeft += NewTimeWin;
    }
    public void PlayerGotPoints(int Points)
    {
        // Any value other than 1 or 2 still adds its points but plays the one-point clip.
        switch (Points)
        {
            case 1:
                audioSrc.PlayOneShot(win1pointsound);    
                break;
            case 2:
                audioSrc.PlayOneShot(win2pointsound);
                break;
            default:
                audioSrc.PlayOneShot(win1pointsound);
                break;
        }
        PlayerPoints += Points;
        PointText.text = PlayerPoints.ToString("N0");

        // PlayerHS keeps the best score read at Start and is not raised here, so each gain above
        // it rewrites "HS". With a stored 5 and 4 points, +2 saves 6 and shows the panel, and a
        // later +1 saves 7 without showing it again.
        if (PlayerPoints > PlayerHS)
        {
            PlayerPrefs.SetInt("HS", PlayerPoints);
            ShowHighscore(PlayerPoints);
        }
    }

    /// <summary>
    /// Show Game Over Panel with the best score
    /// </summary>
    void ShowGameOver()
    {
        // Setting GameOver freezes TimeUpdate, so the timer stops where it is.
        GameOver = true;
        audioSrc.PlayOneShot(gameoversound);

        StopAll();
        HighScoreText.text = "Your best is " + PlayerPrefs.GetInt("HS", 0).ToString("N0");
        GameOverPanel.SetActive(true);
    }

    void ShowHighscore(int HSValue)
    {
        if (!NewHighScoreDisplayed)
        {
            audioSrc.PlayOneShot(recordsound);
            HSPanel.SetActive(true);
            HSPanel.GetComponent<Animator>().SetTrigger("Flashing");
            NewHighScoreDisplayed = true;
        }
    }

    void StopAll()
    {
        foreach (GameObject line in listLinePrefab)
        {
            line.GetComponent<Lev4LinePrefab>().StopMoving = true;
        }

        // Disabling each cannon's BoxCollider2D keeps Physics2D.OverlapPoint in Lev4CannonScript
        // from finding it, so taps no longer fire.
        GameObject[] LeftCannons = GameObject.FindGameObjectsWithTag("LeftCannons");
        GameObject[] RightCannons = GameObject.FindGameObjectsWithTag("RightCannons");

        foreach(GameObject cannon in LeftCannons)
        {
            cannon.GetComponent<BoxCollider2D>().enabled = false;
            cannon.GetComponent<SpriteRenderer>().material.color = Color.gray;
        }

        foreach (GameObject cannon in RightCannons)
        {
            cannon.GetComponent<BoxCollider2D>().enabled = false;
            cannon.GetComponent<SpriteRenderer>().material.color = Color.gray;
        }
    }

    /// <summary>
    /// Recycles a box below the last one in the list with a new random style. The offset is half
    /// the last box's height plus half the new height, measured after the style change on the
    /// new sprite itself, as the recycled box is inactive here and an inactive renderer's bounds
    /// are empty.
    /// </summary>
    public void MoveBoxToTheEnd(GameObject BoxToMove)
    {
        float BoxSize = listLinePrefab[listLinePrefab.Count - 1].GetComponent<SpriteRenderer>().bounds.size.y * 0.5f;
        DefineNewBoxStyle(BoxToMove);

        // Example: if the last box sits at y = -20 and is 3.84 high, BoxSize is 1.92. A new sprite
        // 5.12 high adds 2.56, placing the box at -24.48.
        Vector3 newPosition = listLinePrefab[listLinePrefab.Count - 1].transform.position;

        //BoxSize..DifferentBoxSizes must be divided by 2
        newPosition.y -= (BoxToMove.GetComponent<SpriteRenderer>().sprite.bounds.size.y * 0.5f) + BoxSize;

        BoxToMove.transform.position = newPosition;
        BoxToMove.SetActive(true);

        // The first entry is dropped whatever it is and the box is appended, so the list stays in
        // top-to-bottom order while the top box is the one that triggers.
        listLinePrefab.RemoveAt(0);
        listLinePrefab.Insert(listLinePrefab.Count, BoxToMove);
    }

    void DefineNewBoxStyle(GameObject BoxObj)
    {
        Vector2 size = new Vector2();
        // Integer Random.Range excludes the maximum, so any index from 0 to Length - 1 can be
        // picked.
        Sprite randomSprite = spritesList[Random.Range(0, spritesList.Length)];

        #region ShowRandomBoxSize
        //Assuming: 256px square for each
        size.x = 2.56f;
        size.y = 2.56f;

        // Each box starts as a 2.56 by 2.56 trigger, and the names listed below keep it a trigger
        // and set its height. Any other sprite falls to default and becomes solid, which
        // Lev4BallScript treats as a hit that costs a life.
        BoxObj.GetComponent<BoxCollider2D>().isTrigger = true;
        BoxObj.GetComponent<Lev4LinePrefab>().SetBoxType(randomSprite.name.ToLower());

        switch (randomSprite.name.ToLower())
            {
                case "box_transparent_256":
                break;
                case "box_transparent_512":
                size.y = 5.12f;
                break;
                case "box_open_right":
                //No resize value otherwise
                break;
                case "box_transparent_384":
                size.y = 3.84f;
                break;
                case "box_transparent_192":
                size.y = 1.92f;
                break;
            default:
                BoxObj.GetComponent<BoxCollider2D>().isTrigger = false;
                break;
        }
        #endregion

        BoxObj.GetComponent<SpriteRenderer>().sprite = randomSprite;
        BoxObj.GetComponent<BoxCollider2D>().size = size;
    }

    void TimeUpdate()
    {
        if (GameOver == false)
        {
            // Once timeLeft is 1 or less, the countdown stops decreasing, and each frame shows 0.0
            // and calls StopAll again.
            if (timeLeft <= 1)
            {
                Debug.Log("Time UP!");
                TimeText.text = "0.0";
                StopAll();
            }
            else
            {
                timeLeft -= Time.deltaTime;
                TimeText.text = timeLeft.ToString("N1") + " s";
            }

            // Colour bands: above 10 seconds unchanged, above 5 up to 10 magenta, 5 or less red.
            // With "N1", 12.34 shows as "12.3 s".
            if (timeLeft > 5.0f && timeLeft <= 10.0f)
            {
                TimeText.color = Color.magenta;
            }
            if (timeLeft <= 5.0f)
            {
                TimeText.color = Color.red;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //Restart screen game
            Application.LoadLevel(Application.loadedLevelName);
        }

        TimeUpdate();
    }
}
