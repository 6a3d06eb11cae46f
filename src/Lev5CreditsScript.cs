using UnityEngine;

public class Lev5CreditsScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Logs a screen view under the current scene's name.
		Lev5UtilityScript.GoogleAnalytics_LogScreen(Application.loadedLevelName);
	}
}
