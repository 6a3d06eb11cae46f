/*
 * Shows a whole-number countdown from the value given to StartCountDown. The count drops by frame
 * time, and the label hides once it reaches zero. The label's enabled state doubles as the running
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lev5CountDownScript : MonoBehaviour {
	
	public Text CountDownLabel;
	public float timer;
	public Lev5Manager manager;
	
	// Use this for initialization
	void Start () {
		CountDownLabel.enabled = false;
	}
	
	public void StartCountDown (float Value) {
		timer = Value;
		CountDownLabel.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (CountDownLabel.enabled == true)
		{
			timer -= Time.deltaTime;
        
		    if (timer <= 0) {
		       timer = 0;
				CountDownLabel.enabled = false;
		    }
			else
			{
				CountDownLabel.enabled = true;
				CountDownLabel.text = timer.ToString("N0");
			}
		}
	}
}
