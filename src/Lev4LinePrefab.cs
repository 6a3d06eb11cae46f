/*
 * Scrolls a line box upward each physics step at the manager's LineSpeed unless StopMoving is set.
 * Once it passes y = 7 it hands the box back to the manager for reuse. SetBoxType maps a sprite
 * name to Full, Open or OpenRight, and any other name falls back to Full.
 */
using UnityEngine;
using System.Collections;

public class Lev4LinePrefab : MonoBehaviour {
	
	
	public enum enumBoxType { Full, Open, OpenRight }
	public enumBoxType BoxType;
	public bool StopMoving = false;
	
	
	public Lev4LevelManager manager;
	
	
	private void OnTriggerEnter2D(Collider2D coll)
	{
		
		if(coll.tag == "Player")
		{
			switch(this.BoxType)
			{
			case enumBoxType.OpenRight:
				break;
			}
		}
	}
	IEnumerator CloseBounds()
	{
		yield return new WaitForSeconds(0.05f);
		
		this.gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
	}
	
	
	private void FixedUpdate()
	{
		if (StopMoving == false && gameObject.activeSelf)
		{
			ScrollUp();
		}
		
		if(transform.position.y >= 7)
		{
			// The position check runs even when the box is stopped. Deactivating first means
			// MoveBoxToTheEnd runs once per exit.
			if (gameObject.activeSelf)
			{
				gameObject.SetActive(false);
				manager.MoveBoxToTheEnd(gameObject);
			}
		}
	}
	
	public void SetBoxType(string currentboxType)
	{
		BoxType = enumBoxType.Full;
		switch(currentboxType)
		{
		case "box_transparent_256":
		case "box_transparent_384":
		case "box_transparent_512":
			BoxType = enumBoxType.Open;
			break;
			
		case "box_open_right":
			BoxType = enumBoxType.OpenRight;
			break;
		}
	}
	
	
	private void ScrollUp()
	{
		transform.position += Vector3.up * manager.LineSpeed * Time.deltaTime;
	}
	
	
	public void DoStuff()
	{
		
	}
}
