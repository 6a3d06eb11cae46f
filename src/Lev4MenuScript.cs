/*
 * Restarts play by reloading the scene that is currently loaded.
 */
using UnityEngine;

public class Lev4MenuScript : MonoBehaviour {

	public void StartNewGame(){
		Application.LoadLevel(Application.loadedLevelName);
	}
}
