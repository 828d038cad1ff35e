/*
 * A button handler that asks SceneController to switch to the scene at build index 2.
 */
using UnityEngine;

public class TestScript : MonoBehaviour
{
    public void ButtonPress()
    {
      
        SceneController.instance.LoadLevel(2);
    }
}
