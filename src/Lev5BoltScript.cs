/*
 * Moves the object downward at 40 units per second while StopMoving is false, and StopMoving
 * starts true. The object is deactivated once its y is above the manager's top camera position.
 */
using UnityEngine;

public class Lev5BoltScript : MonoBehaviour {
	
	public Lev5Manager manager;
	public bool StopMoving = true;
	float ScrollingSpeed = 40;
	
	
	
	// Update is called once per frame
	void Update () {
		
		if (StopMoving == false && gameObject.activeSelf)
		{
			ScrollUp();
		}
	}
	
	
	private void ScrollUp()
	{
		transform.position -= Vector3.up * Time.deltaTime * ScrollingSpeed;
		
		Vector3 screenPos = Camera.main.WorldToViewportPoint(transform.position);
		bool onScreen = screenPos.z > 0 && screenPos.x > 0 && screenPos.x < 1 && screenPos.y > 0 && screenPos.y < 1;
		
		if (transform.position.y > manager.TopRightCameraPos.y)
		{
			gameObject.SetActive(false);
		}
		
	}
}
