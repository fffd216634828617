/*
 * Sets an orthographic camera's size from the screen's aspect ratio relative to a reference
 * resolution, clamped below at minSize.
 */
using UnityEngine;

public class CameraAdaptive : MonoBehaviour
{
    public float standard_Screen_x = 1080;
    public float standard_Screen_y = 1920;
    public float standardSize = 6;
    public float minSize = 4.8f;
    public bool isAdaptiveOnAwake = true;
    private void Awake()
    {
        if (isAdaptiveOnAwake)
        {
            adaptive();
        }
    }

    public void adaptive()
    {
        Camera camera = GetComponent<Camera>();
        float scrW = Screen.width;
        float scrH = Screen.height;
        float curRatio = scrW / scrH;
        float standardRatio = standard_Screen_x / standard_Screen_y;
        // Example: reference 1080/1920 = 0.5625 against a 1080x2400 screen (0.45) gives 6 / 0.8 =
        // 7.5; wider screens shrink the size, down to 4.8.
        float newSize = standardSize / (curRatio / standardRatio);
        camera.orthographicSize = newSize >= minSize ? newSize : minSize;
        this.enabled = false;
    }
}
