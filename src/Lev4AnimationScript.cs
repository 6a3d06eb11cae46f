/*
 * Deactivates its own GameObject when HighScore_EndFlashingAnimation is called.
 */
using UnityEngine;

public class Lev4AnimationScript : MonoBehaviour {

	public Lev4AnimationScript () { }

	public void HighScore_EndFlashingAnimation()
	{
		gameObject.SetActive (false);
	}
}
