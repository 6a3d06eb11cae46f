/*
 * Moves a branch obstacle up the screen when Direction is 0. It awards one point the first time it
 * comes within 1.5 units of the manager's top camera edge while its collider is enabled, and asks
 * the manager to disable it once past that edge. On touching the player it either ends the game on
 * the last life, or removes one life and turns the shield off.
 */
using UnityEngine;

public class Lev5BranchScript : MonoBehaviour {
	
	public bool StopMoving;
	public GameObject CurrentPlayer;
	public Lev5Manager manager;
	
	public int Direction;
	public int BranchPosition;
	
	public float ScrollingSpeed = 2.5f;
	
	private BoxCollider2D collider;
	private SpriteRenderer spriterender;
	
	public Sprite[] spriteBranches;
	bool bPlayAnimation =true;
	
	void Awake()
	{
		collider = gameObject.GetComponent<BoxCollider2D>();
		spriterender = gameObject.GetComponent<SpriteRenderer>();
	}
	
	public void SetRandomObstacle()
	{
		// Random.Range with int arguments excludes the upper bound, so any index from 0 to Length
		// − 1 can be picked; an empty array throws.
		int randomObject = Random.Range(0,spriteBranches.Length);
		GetComponent<SpriteRenderer>().sprite = spriteBranches[randomObject];
	}
	
	public void DisableAndHide()
	{
		collider.enabled = false;
		spriterender.enabled = false;
	}
	public void EnableAndShow()
	{
		collider.enabled = true;
		spriterender.enabled = true;
		// Re-arming the flag lets a reused branch score again.
		bPlayAnimation = true;
	}
	
	
	private void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.tag == "Player")
		{
			
			int life_level = CurrentPlayer.GetComponent<Lev5PlayerScript>().Get_Life();
			if (life_level == 1)
			{
				iTween.Stop(coll.gameObject);
				StopMoving = true;
				
				CurrentPlayer.GetComponent<SpriteRenderer>().color = Lev5UtilityScript.ConvertColor(122,10,10,255);
				
				manager.GameOver();
			}
			else
			{
				CurrentPlayer.GetComponent<Lev5PlayerScript>().Remove_Life(1);
				manager.PowerUp_Shield_Deactivated();
			}
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (StopMoving == false && gameObject.activeSelf)
		{
			ScrollUp();
		}
	}
	
	
	private void ScrollUp()
	{
		
		if (Direction == 0)
		{
			transform.position += Vector3.up * Time.deltaTime * ScrollingSpeed;
			
			Vector3 screenPos = Camera.main.WorldToViewportPoint(transform.position);
			bool onScreen = screenPos.z > 0 && screenPos.x > 0 && screenPos.x < 1 && screenPos.y > 0 && screenPos.y < 1;
			
			// bPlayAnimation makes this fire once per showing, and a hidden branch (collider
			// disabled) never scores.
			if ((transform.position.y > manager.TopRightCameraPos.y - 1.5f) && bPlayAnimation == true && collider.enabled == true) //UP
			{
				manager.StartNewScoreAnimation(1, BranchPosition);
				manager.UpdateScore(1,BranchPosition);
				bPlayAnimation = false;
			}
			
			if (transform.position.y > manager.TopRightCameraPos.y)
			{
				
				manager.DisableBranch(gameObject);
			}
		}	
			
	}
}
