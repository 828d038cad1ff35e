/*
 * A click on this object's collider asks the SceneController instance to switch to SceneToLoad.
 */
using UnityEngine;

public class MouseDown : MonoBehaviour
{

    public int SceneToLoad;

    void OnMouseDown()
    {
        SceneController.instance.LoadLevel(SceneToLoad);

    }
}
