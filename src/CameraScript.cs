using UnityEngine;

public class CameraScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        //Restart the current scene
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Reloading the scene that is already loaded resets all of its state.
            Application.LoadLevel(Application.loadedLevelName);
        }
	}
}
