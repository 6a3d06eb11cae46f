/*
 * Moves its own object down 10 units over 3 seconds with a coroutine. It starts the next 10-unit
 * move once Update sees the object exactly at the target, so the object keeps sliding down in
 * steps.
 */
using UnityEngine;
using System.Collections;

public class LineScript : MonoBehaviour
{
    private float speedTime = 3.0f;
    private float speedGap = 0.5f;

    private Vector3 targetPosition = new Vector3(0, 0, 0);

    // Use this for initialization
    void Start()
    {
        UpdateNextPos();
    }

    void UpdateNextPos()
    {
        targetPosition = new Vector3(transform.position.x, transform.position.y - 10.0f, transform.position.z);
        StartCoroutine(MoveObject(transform, transform.position, targetPosition, speedTime));

    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position == targetPosition)
        {
            UpdateNextPos();
        }
    }

    IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
    {
        float i = 0.0f;
        float rate = 1.0f / time;
        while (i < 1.0f)
        {
            // Lerp clamps t at 1, so the final frame lands exactly on endPos and the equality test
            // in Update can succeed.
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }
    }
}
