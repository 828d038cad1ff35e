/*
 * Every frame the pointer stays over this collider, asks the SceneController instance to load
 * SceneToLoad.
 */
using UnityEngine;

public class MouseOver : MonoBehaviour
{

    public int SceneToLoad;

    void OnMouseOver()
    {
        SceneController.instance.LoadLevel(SceneToLoad);

    }
}
