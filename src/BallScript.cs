/*
 * Moves a fired ball sideways each frame according to BallDirection and removes it on contact. "R"
 * moves it toward negative x, "L" toward positive x, and any other value leaves it where it is.
 * Entering a Bound trigger destroys it at once. Colliding with a Line or Box stops it and turns it
 * red, and it is destroyed half a second later.
 */
using UnityEngine;
using System.Collections;

public class BallScript : MonoBehaviour
{
    public string BallDirection;
    public bool CollisionDetected;

    private float movementSpeed = 2.0f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!CollisionDetected)
        {
            Vector3 targetPosition = new Vector3();
            if (BallDirection == "R") {
                targetPosition = new Vector3(transform.position.x - 10, transform.position.y, transform.position.z);
            } 
            else if (BallDirection == "L")
            {
                targetPosition = new Vector3(transform.position.x + 10, transform.position.y, transform.position.z);
            } 
            else {
                return;
            }

            // The target is always 10 units ahead, so each frame covers 10 × deltaTime units,
            // about 10 units per second whatever the frame rate (at 60 fps, roughly 0.17 units a
            // frame).
            transform.position = Vector3.Lerp(gameObject.transform.position, targetPosition, Time.deltaTime);
        }
    }

    public void DeadEvent()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        Debug.Log("qui");
        if (coll.gameObject.tag == "Bound")
        {

            Destroy(gameObject);

        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        Debug.Log("tag" + coll.gameObject.tag);
        if (coll.gameObject.tag == "Line" || coll.gameObject.tag == "Box")
        {
            // Setting this stops Update from moving the ball during the red half-second before
            // GameOver destroys it.
            CollisionDetected = true;
            GetComponent<SpriteRenderer>().color = Color.red;
            StartCoroutine(GameOver());
        }
    }

    IEnumerator GameOver()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
}
