/*
 * Fits the attached camera's viewport to targetAspect once at start, shrinking one side and
 * centering it so bars fill the rest of the window.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class Aspect : MonoBehaviour
{
    public float targetAspect = 1.574074f; // Width-to-height ratio, can be changed in the Inspector

    void Start()
    {
        float windowAspect = (float)Screen.width / Screen.height;
        float scaleHeight = windowAspect / targetAspect;

        Camera camera = GetComponent<Camera>();

        // A ratio below 1 means the window is narrower than the target, so bars go top and bottom;
        // otherwise they go left and right.
        if (scaleHeight < 1f)
        {
            Rect rect = camera.rect;
            rect.width = 1f;
            rect.height = scaleHeight;
            rect.x = 0f;
            rect.y = (1f - scaleHeight) / 2f;
            camera.rect = rect;
        }
        else
        {
            // Example: a 16:9 window gives scaleHeight ≈ 1.129, so width ≈ 0.885 and x ≈ 0.057.
            float scaleWidth = 1f / scaleHeight;
            Rect rect = camera.rect;
            rect.width = scaleWidth;
            rect.height = 1f;
            rect.x = (1f - scaleWidth) / 2f;
            rect.y = 0f;
            camera.rect = rect;
        }
    }
}
