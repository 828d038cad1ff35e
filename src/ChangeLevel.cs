/*
 * Loads a scene by build index in single mode, replacing every scene that is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeLevel : MonoBehaviour
{
    public void LevelChange(int scene)
    {
        SceneManager.LoadScene(scene);
    }
}
