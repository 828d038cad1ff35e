/*
 * Acts as a shared instance that loads scenes additively alongside its own and makes each loaded
 * scene active. In Awake, it loads SceneToLoad, which is build index 2 unless changed. LoadLevel
 * starts unloading the current active scene and loading the requested one as two separate
 * coroutines. Each coroutine polls its AsyncOperation once per frame, logging progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{
    public static SceneController instance = null;

    AsyncOperation loadScene;
    AsyncOperation unloadScene;


    public int SceneToLoad = 2;

    void Awake()
    {
        if (instance == null)   
        {
            instance = this;
        }

        else
        {
            if (instance != this)
            {
                Destroy(gameObject);
                // Returning here stops a destroyed duplicate from loading the start scene a second
                // time.
                return;
            }
        }

        StartCoroutine(LoadStartScene(SceneToLoad));
    }

    public void LoadLevel(int scene)
    {
        // StartCoroutine runs up to the first yield at once, so the active scene to unload is read
        // before the new scene is loaded.
        UnloadLevel();

        StartCoroutine(LoadScenes(scene));
    }


    void UnloadLevel()
    {
        StartCoroutine(UnloadScenes());
    }

    IEnumerator LoadStartScene(int scene)
    {
        // Additive mode keeps the scene holding this controller loaded.
        loadScene = SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);

        while (!loadScene.isDone)
        {
            Debug.Log("StartScene: " + loadScene.progress);
            yield return null;
        }

        // Making the loaded scene active puts new objects there. It also makes it the scene a
        // later UnloadScenes removes, instead of this controller's scene.
        SceneManager.SetActiveScene(SceneManager.GetSceneByBuildIndex(scene));
    }

    IEnumerator LoadScenes(int scene)
    {
        loadScene = SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);

        while (!loadScene.isDone)
        {
            Debug.Log("Scene One: " + loadScene.progress);
            yield return null;
        }
        SceneManager.SetActiveScene(SceneManager.GetSceneByBuildIndex(scene));
    }

    IEnumerator UnloadScenes()
    {
        // This unloads whatever scene is active when the call is made.
        unloadScene = SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene());

        while (!unloadScene.isDone)
        {
            Debug.Log("Scene One: " + unloadScene.progress);
            yield return null;
        }
    }
}
