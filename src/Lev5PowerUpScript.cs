/*
 * Moves a power-up pickup upward each frame until it passes above manager.TopRightCameraPos.y,
 * then asks the manager to disable it. On its first contact with a collider tagged "Player", it
 * stops and plays "GetPowerUp". It also reports its lower-case sprite name to the manager. When
 * that sprite is the bolt icon, it first places and activates a bolt object on the matching side.
 * StopMoving both freezes the pickup and keeps it from being collected twice, and EndOfAnimation
 * hands the object back to the manager.
 */
using UnityEngine;

public class Lev5PowerUpScript : MonoBehaviour
{
    #region Variable
    /// <summary>
    /// Set on first player contact; it stops the upward motion and blocks further pickups.
    /// </summary>
    public bool StopMoving;
    public GameObject CurrentPlayer;
    public Lev5Manager manager;
    public float ScrollingSpeed = 1.5f;
    /// <summary>
    /// Only 0 moves the pickup; any other value leaves it still.
    /// </summary>
    public int Direction;
    public int PowerUpPosition; // (1)Left_Top, (2)Left_Bottom, (3)Right_Top, (4)Right_Bottom
    private Animator anim;
    #endregion Variable

    void Awake()
    {
        // Cached once, because every collection fires the "GetPowerUp" trigger.
        anim = this.gameObject.GetComponent<Animator>();
    }

    public void SetRandomPowerUp(Sprite NewSprite)
    {
        SpriteRenderer SR = GetComponent<SpriteRenderer>();
        
        // Resets the tint to opaque white so the new sprite shows in its own colours.
        SR.color = Lev5UtilityScript.ConvertColor(255f, 255f, 255f, 255f);
        SR.sprite = NewSprite;
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            // A second trigger contact during the pickup animation is ignored here.
            if (!StopMoving)
            {
                StopMoving = true;

                if (GetComponent<SpriteRenderer>().sprite.name.ToLower() == "lev5icons_bolt")
                {
                    GameObject Bolt;
                    // Per the position key on PowerUpPosition, values 1 and 2 are the left side,
                    // so they use the left bolt.
                    if (PowerUpPosition <= 2)
                    {
                        Bolt = GameObject.FindGameObjectWithTag("PowerUpBoltLeft");
                    }
                    else
                    {
                        Bolt = GameObject.FindGameObjectWithTag("PowerUpBoltRight");
                    }

                    // The bolt starts from the pickup's place and gets this pickup's manager
                    // before it is activated.
                    Bolt.transform.position = this.gameObject.transform.position;
                    
                    // Save the manager info
                    Bolt.GetComponent<Lev5BoltScript>().manager = manager;
                    Bolt.gameObject.SetActive(true);
                    // Cleared only after activation, so the bolt starts moving from its new
                    // position.
                    Bolt.GetComponent<Lev5BoltScript>().StopMoving = false;
                }
                
                anim.SetTrigger("GetPowerUp");
                // The name is lower-cased here, the same way as in the bolt check above.
                manager.GetPowerUp(this.GetComponent<SpriteRenderer>().sprite.name.ToLower(), CurrentPlayer);
            }
        }
    }
    
    public void EndOfAnimation()
    {
        // Hands the pickup back to the manager once the collection animation ends.
        manager.DisablePowerUp(this.gameObject);
    }

    void Update()
    {
        if (!StopMoving)
        {
            if (this.gameObject.activeSelf)
            {
                ScrollUp();
            }
        }
    }

    public void EnableAndShow()
    {
        
    }

    #region Moving the power up
    void ScrollUp()
    {
        if (Direction == 0)
        {
            this.transform.position += Vector3.up * Time.deltaTime * ScrollingSpeed;

            Vector3 visiblePos = Camera.main.WorldToViewportPoint(this.transform.position);
            bool isVisible = visiblePos.z > 0f && visiblePos.x > 0f && visiblePos.x < 1f && visiblePos.y > 0f && visiblePos.y < 1f;

            // The pickup is removed once it climbs past the top edge that the manager stores.
            if (this.transform.position.y > this.manager.TopRightCameraPos.y)
            {
                manager.DisablePowerUp(this.gameObject);
            }
        }
        else
        {
        }
    }
    #endregion Moving the power up
}
