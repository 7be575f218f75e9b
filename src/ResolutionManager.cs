/*
 * Holds the full-screen resolution at 16:9, starting at 1920×1080.
 */
using UnityEngine;

public class ResolutionManager : MonoBehaviour
{
    private float lastWidth;
    private float lastHeight;

    void Start()
    {
        // Set the initial resolution and force full screen
        Screen.SetResolution(1920, 1080, true);

        lastWidth = Screen.width;
        lastHeight = Screen.height;
    }

    void Update()
    {
        // Width wins when both change: a width of 1280 sets the height to 720.
        if (lastWidth != Screen.width)
        {
            Screen.SetResolution(Screen.width, Mathf.RoundToInt(Screen.width * 9f / 16f), true);
        }
        else if (lastHeight != Screen.height)
        {
            Screen.SetResolution(Mathf.RoundToInt(Screen.height * 16f / 9f), Screen.height, true);
        }

        lastWidth = Screen.width;
        lastHeight = Screen.height;
    }
}
