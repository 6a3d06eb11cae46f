using UnityEngine;

/// <summary>
/// Turns touches or left clicks on this cannon's own collider into onCannonTouch.
/// </summary>
public class Lev4CannonScript : MonoBehaviour {

    public Lev4LevelManager manager;
    public float speed = 100.0f;
    public float zValue = 10.0f;

    RuntimePlatform platform = Application.platform;

    // Use this for initialization
    void Start () {
	
	}

	// Update is called once per frame
	void Update () {
        // The platform is read once, when the object is created. Other players, such as the macOS
        // editor, get no input here.
        if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer){
            int fc = Input.touchCount; //count touch events (fingers)
            for (int i=0; i < fc; i++) {
                // Only new touches fire. A finger held down fires once, and several fingers can
                // fire several cannons in the same frame.
                if(Input.GetTouch(i).phase == TouchPhase.Began) {//if this is the first touch
                    checkTouch(Input.GetTouch(i).position);
                }
            }
        }
        else if(platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.WindowsWebPlayer || platform == RuntimePlatform.OSXWebPlayer){
            if(Input.GetMouseButtonDown(0)){
                checkTouch(Input.mousePosition);
            }
        }
    }

    void checkTouch(Vector2 Touchpos) {
        // The z of the screen point is 0, so with a perspective camera the world point would be at
        // the camera position. This depends on an orthographic camera.
        Vector3 touch = Camera.main.ScreenToWorldPoint(Touchpos);
        Vector2 touchPoint = new Vector2(touch.x, touch.y);
        Collider2D hit = Physics2D.OverlapPoint(touchPoint);
        if(hit && hit.gameObject == gameObject) {
            // Every cannon reads the same touch, so each answers only the touches on itself; the
            // collider at that point gets the message only if it has a receiver.
            hit.transform.gameObject.SendMessage("onCannonTouch", 0, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void onCannonTouch() {
        float xDiff = 0.0f;
        Vector3 DirectionVector = Vector3.left;
        string currentBallDirection = "L";

        if (gameObject.tag == "LeftCannons") {
            xDiff = 0.5f;
            DirectionVector = Vector3.right;
            currentBallDirection = "L";
        } else if (gameObject.tag == "RightCannons") {
            xDiff = -0.5f;
            DirectionVector = Vector3.left; 
            currentBallDirection = "R"; 
        }

        // zValue decides the ball's depth, which is 10 by default.
        Vector3 bulletPosition = new Vector3 (gameObject.transform.position.x + xDiff, gameObject.transform.position.y, zValue);
        GameObject playerBullet = Resources.Load("Prefab/Player4") as GameObject;
        GameObject newInstanceBullet = Instantiate(playerBullet, bulletPosition, playerBullet.transform.rotation) as GameObject;
        
        Lev4BallScript newObj = newInstanceBullet.GetComponent<Lev4BallScript>();
        newObj.BallDirection = currentBallDirection;
        // The ball calls the manager to score and to lose lives, so it has to be set here.
        newObj.manager = manager;
    }
}
