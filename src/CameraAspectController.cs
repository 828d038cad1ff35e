/*
 * Fits the attached camera's viewport to a 16:9 area once at start, centring it and leaving bars
 * at the top and bottom or at the sides. It divides the window's aspect by the target aspect and
 * shrinks whichever side is too long.
 */
using UnityEngine;

public class CameraAspectController : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        var targetAspect = 16.0f / 9.0f;
        var windowAspect = (float)Screen.width / Screen.height;
        var scaleheight = windowAspect / targetAspect;
        var camera = GetComponent<Camera>();
        // For a 4:3 window, windowAspect is 1.333 and scaleheight is 0.75, so the viewport height
        // becomes 0.75 and y becomes 0.125, giving equal bars above and below.
        if (scaleheight < 1f)
        {
            var rect = camera.rect;
            rect.width = 1f;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1 - scaleheight) / 2f;
            camera.rect = rect;
        }
        else
        {
            // For a 2:1 window, scaleheight is 1.125, so scalewidth is 0.889 and x is about 0.056,
            // giving equal bars at the sides.
            float scalewidth = 1f / scaleheight;
            var rect = camera.rect;
            rect.width = scalewidth;
            rect.height = 1f;
            rect.x = (1f - scalewidth) / 2f;
            rect.y = 0;
            camera.rect = rect;
        }
    }
}
