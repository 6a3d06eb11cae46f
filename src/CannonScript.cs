/*
 * Fires a ball when this cannon's collider is clicked. It loads the Prefab/PlayerBall resource,
 * clones it half a unit beside the cannon at depth zValue, and sets the clone's BallDirection.
 */
using UnityEngine;

public class CannonScript : MonoBehaviour
{
    public float speed = 100.0f;
    public float zValue = 10.0f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        float xDiff = 0.0f;
        Vector3 DirectionVector = Vector3.left;
        string currentBallDirection = "L";
        // A LeftCannons cannon spawns at +0.5 x with "L", so the ball travels right. RightCannons
        // spawns at -0.5 x with "R". Any other tag keeps xDiff 0 and "L".
        if (gameObject.tag == "LeftCannons")
        {
            xDiff = 0.5f;
            DirectionVector = Vector3.right;
            currentBallDirection = "L";
        }
        else if (gameObject.tag == "RightCannons")
        {
            xDiff = -0.5f;
            DirectionVector = Vector3.left;
            currentBallDirection = "R";
        }

        Vector3 bulletPosition = new Vector3(gameObject.transform.position.x + xDiff, gameObject.transform.position.y, zValue);

        GameObject playerBullet = Resources.Load("Prefab/PlayerBall") as GameObject;
        GameObject newInstanceBullet = Instantiate(playerBullet, bulletPosition, playerBullet.transform.rotation) as GameObject;
        newInstanceBullet.GetComponent<BallScript>().BallDirection = currentBallDirection;

    }
}
