/*
 * Drives LineObject down 10 units every 3 seconds and starts again each time it arrives. Every 0.3
 * seconds this object steps up one unit and leaves a tailPrefab copy at its previous spot. The
 * copies are named Box1, Box2 and so on, and are parented to LineObject so they move down with it.
 * Touching a Bound object destroys this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EmptyBoxScript : MonoBehaviour
{
    public GameObject LineObject;
    public GameObject tailPrefab;
    public int ID;
    float speedTime = 3.0f;
    float speedGap = 0.5f;
    Vector3 targetPosition = new Vector3(0, 0, 0);
    
    int i=1;
    // Use this for initialization
    void Start()
    {
        InvokeRepeating("GenerateRandomBoxes", 0.3f, 0.3f);

        UpdateNextPos();

    }

    void UpdateNextPos()
    {
        targetPosition = new Vector3(LineObject.transform.position.x, LineObject.transform.position.y - 10.0f, LineObject.transform.position.z);
        StartCoroutine(MoveObject(LineObject.transform, LineObject.transform.position, targetPosition, speedTime));

    }

    /// <summary>
    /// i grows by deltaTime / time each frame, so with time 3 it passes 1 after about 3 seconds.
    /// Lerp clamps t at 1, so the last step lands exactly on endPos, which Update's equality test
    /// needs before it starts the next move.
    /// </summary>
    IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
    {
        float i = 0.0f;
        float rate = 1.0f / time;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (LineObject.transform.position == targetPosition)
        {
            UpdateNextPos();
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        Debug.Log("bottom");
        if (coll.gameObject.tag == "Bound")
        {
            Destroy(gameObject);
        }
    }

    private void GenerateRandomBoxes()
    {

        Vector3 targetVector = Vector2.up;
        Vector3 currentPosition = transform.position;
        // Translate works in local space here, so the step is one unit along this object's own up
        // axis.
        transform.Translate(targetVector);

        GameObject newTail = (GameObject)Instantiate(tailPrefab, currentPosition, Quaternion.identity);
        newTail.gameObject.name = "Box" + i;

        newTail.gameObject.transform.parent = LineObject.transform;

        List<string> sprl = new List<string>();
        sprl.Add("sprite_circle");
        sprl.Add("sprite_cube");
        sprl.Add("sprite_rhombus");
        sprl.Add("sprite_triangle");
        int rn = Random.Range(0, 4);
        string spriteName = sprl[rn];
        Object item = Resources.Load("Sprites/" + spriteName);
        Debug.Log(item.GetType());
        i++;
    }

}
