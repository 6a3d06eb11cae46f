/*
 * Moves a fired ball sideways as BallScript does and reports outcomes to the manager that
 * Lev4CannonScript assigns. Entering a Box trigger whose sprite is box_open_right scores 1 point,
 * removes the ball and turns that box into a happy face. Entering a Bound trigger scores 2 and
 * removes the ball after half a second in green. A solid collision with a Box turns the ball red,
 * costs one life and removes it after half a second.
 */
using UnityEngine;
using System.Collections;

public class Lev4BallScript : MonoBehaviour
{
    public string BallDirection;
    public bool CollisionDetected;
    private float movementSpeed = 2.0f;
    public Lev4LevelManager manager;
    
    bool CrossingCollision;
    bool FirstCollision = true;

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
            transform.position = Vector3.Lerp(gameObject.transform.position, targetPosition, Time.deltaTime);
        }
    }

    public void DeadEvent()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Box")
        {
            Debug.Log("OnTriggerEnter2D:" + coll.gameObject.GetComponent<SpriteRenderer>().sprite.name);
            if (coll.gameObject.GetComponent<SpriteRenderer>().sprite.name.ToLower() == "box_open_right")
            {
                manager.PlayerGotPoints(1);
                CrossingCollision = true;
                CollisionDetected = true;
                // Destroy takes effect at the end of the frame, so the next line still runs and
                // swaps the box's sprite.
                Destroy(gameObject);

                coll.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/happy_face");

            }
        }

        if (coll.gameObject.tag == "Bound")
        {
            CollisionDetected = true;
            manager.PlayerGotPoints(2);
            GetComponent<SpriteRenderer>().color = Color.green;
            StartCoroutine(DestroyBall());
        }
    }

    IEnumerator DestroyBall()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // CrossingCollision is set only after scoring through an open box, so a collision that
        // follows cannot also cost a life.
        if (!CrossingCollision)
        {
            Debug.Log("OnCollisionEnter2D");
            if (coll.gameObject.tag == "Box")
            {
                // FirstCollision limits PlayerDead to one call per ball, even if it touches
                // several boxes before GameOver destroys it.
                CollisionDetected = true;
                GetComponent<SpriteRenderer>().color = Color.red;
                StartCoroutine(GameOver());

                //FirstCollisionOnly
                if (FirstCollision)
                {
                    manager.PlayerDead();
                    FirstCollision = false;
                }
            }
        }
    }

    IEnumerator GameOver()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
}
