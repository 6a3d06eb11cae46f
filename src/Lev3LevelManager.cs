using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

//Preparation for level4, here we manage
//List of Prefab {Prefab_1, Prefab_2...}

#region example - Prefab_ List Object
//In + Out when move to the end triggered
//Take 1 prefab from the end (V)
//Change position (down) (V)
//Move to the start of list on List<object> (Link) (V)
//Take an 8 position box from Defined Sprites Keys and then set box to it (V)
#endregion
public class Lev3LevelManager : MonoBehaviour
{
    Sprite[] spritesList;
    public Text TimeText;
    /// <summary>
    /// Holds the line boxes in screen order, top first. The box at index 0 is the next one to be
    /// recycled.
    /// </summary>
    List<GameObject> listLinePrefab = new List<GameObject>();
    public float LineSpeed = 3.0f;
    public string ThemeName = "Geometry";
    /// <summary>
    /// The timer counts down from 15.9 s.
    /// </summary>
    float timeLeft = 15.90f; 

    // Use this for initialization
    void Start()
    {
        ThemeName = "Geometry";
        // If the folder holds no sprites, DefineNewBox cannot pick one.
        spritesList = Resources.LoadAll<Sprite>("Themes/" + ThemeName);
        Debug.Log("Theme:" + ThemeName + " (" + spritesList.Length + ")");


        float MinimumSize = 0;
        // Builds 15 boxes, each placed one box height below the one before.
        if (listLinePrefab.Count == 0)
        {
            for (int i = 1; i <= 15; i++)
            {
                Vector3 pos = new Vector3();

                // Resources.Load hands back the prefab asset itself, so the manager and sprite set
                // here go into every later copy.
                GameObject go = Resources.Load("Prefab/LinePrefab") as GameObject;
                go.GetComponent<Lev3LinePrefab>().manager = this;
                DefineNewBox(go);
                float BoxSize = go.GetComponent<SpriteRenderer>().bounds.size.y;

                #region FIRST_OR_NOT
                if (i == 1)
                {
                    // The first box starts below the bottom edge of the screen, 100 px plus one
                    // box height down, so it scrolls into view.
                    pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, -100.0f, Camera.main.nearClipPlane)) - Vector3.up * BoxSize;
                }
                else
                {
                    // pos starts at zero, so boxes after the first keep x = 0.
                    pos.y = MinimumSize - BoxSize;
                }
                #endregion
                pos.z = 0;


                GameObject inst = Instantiate(go, pos, Quaternion.identity) as GameObject;
                // Each box stays inactive until all 15 exist, so none runs a trigger or update
                // while the list is still being filled.
                inst.SetActive(false);

                inst.name = "LinePrefab_" + i;

                // Records this box's y for the next one.
                MinimumSize = inst.transform.position.y;
                listLinePrefab.Add(inst);

            }

            foreach (GameObject line in listLinePrefab)
            {
                line.SetActive(true);
            }
        }
    }

    void StopAll()
    {
        foreach (GameObject line in listLinePrefab)
        {
            line.GetComponent<Lev3LinePrefab>().StopMoving = true;
        }
    }

    /// <summary>
    /// Recycles the box that triggered: it moves one box height below the last box in the list and
    /// gets a new random sprite. The height is the last box's, as the recycled box is inactive
    /// here and an inactive renderer's bounds are empty.
    /// </summary>
    public void MoveBoxToTheEnd(GameObject BoxToMove)
    {
        //Each time just change Prefab position and notice where is the last element
        Vector3 newPosition = listLinePrefab[listLinePrefab.Count - 1].transform.position;
        float BoxSize = listLinePrefab[listLinePrefab.Count - 1].GetComponent<SpriteRenderer>().bounds.size.y;
        newPosition.y -= BoxSize;

        BoxToMove.transform.position = newPosition;
        DefineNewBox(BoxToMove);
        BoxToMove.SetActive(true);

        // This assumes the recycled box is the one at index 0. The list order stays the same as
        // the order on screen.
        listLinePrefab.RemoveAt(0);
        listLinePrefab.Insert(listLinePrefab.Count, BoxToMove);
    }

    void DefineNewBox(GameObject BoxObj)
    {
        Sprite randomSprite = spritesList[Random.Range(0, spritesList.Length)];

        BoxObj.GetComponent<SpriteRenderer>().sprite = randomSprite;
    }

    void TimeUpdate()
    {
        // Once the time falls to 1 s or less it is shown as "0.0" and the lines stop. timeLeft is
        // then never lowered again.
        if (timeLeft <= 1)
        {
            Debug.Log("Time UP!");
            TimeText.text = "0.0";
            StopAll();
        }
        else
        {
            timeLeft -= Time.deltaTime;
            TimeText.text = timeLeft.ToString("N1");
        }

        // The text turns magenta between 10 and 5 s left and red at 5 s or less.
        if (timeLeft > 5.0f && timeLeft <= 10.0f)
        {
            TimeText.color = Color.magenta;
        }
        if (timeLeft <= 5.0f)
        {
            TimeText.color = Color.red;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            //Restart the current scene
            Application.LoadLevel(Application.loadedLevelName);
        }

        TimeUpdate();
    }

    void LateUpdate()
    {

    }
}
