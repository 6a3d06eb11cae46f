using UnityEngine;

public class Camera2Script : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //Restart the current scene
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape restarts the current scene.
            Application.LoadLevel(Application.loadedLevelName);
        }
    }
}
