/*
 * Spawns a Prefab/PlayerBall clone half a unit beside this object at z 0 and sets its
 * BallDirection. CannonLeft_Click offsets +0.5 with "L" so the ball moves right, and
 * CannonRight_Click offsets -0.5 with "R" so it moves left.
 */
using UnityEngine;

public class Lev3CannonManager : MonoBehaviour
{
    public Lev3CannonManager() { }
    
    public void CannonRight_Click()
    {
        Debug.Log("y:" + transform.position.y);
        FireAction("R");
    }

    public void CannonLeft_Click()
    {
        Debug.Log("y:" + transform.position.y);
        FireAction("L");
    }

    private void FireAction(string dir)
    {
        Vector3 DirectionVector = Vector3.left;
        float xDiff = 0.5f;
        if (dir == "R")
        {
            xDiff *= -1;
        }

        Vector3 bulletPosition = new Vector3(gameObject.transform.position.x + xDiff, gameObject.transform.position.y, 0.00f);

        GameObject playerBullet = Resources.Load("Prefab/PlayerBall") as GameObject;
        GameObject newInstanceBullet = Instantiate(playerBullet, bulletPosition, playerBullet.transform.rotation) as GameObject;
        newInstanceBullet.GetComponent<BallScript>().BallDirection = dir;
    }
}
