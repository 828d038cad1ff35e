/*
 * Calls Application.Quit, which exits a built player; in the editor it has no effect.
 */
using UnityEngine;

public class Quit : MonoBehaviour
{
    public void QuitGame()
    {
        Application.Quit();
    }
}
