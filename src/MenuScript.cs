/*
 * Loads the scene whose name is passed to LoadScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
    public void LoadScene(string SceneName)
    {
		Application.LoadLevel (SceneName);
    }
}
