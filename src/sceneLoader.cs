using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Script for loading scenes via UnityEvent.
/// </summary>
public class sceneLoader : MonoBehaviour
{
    /// <summary>
    /// Scene to be loaded.
    /// </summary>
    public string nextScene;

    /// <summary>
    /// Loads the next scene.
    /// </summary>
    public void LoadNextScene()
    {
        // Null skips loading; otherwise nextScene must name a scene in the build settings.
        if (nextScene != null)
            SceneManager.LoadScene(nextScene);
    }
}
