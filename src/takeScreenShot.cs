/*
 * Saves a screenshot whenever key is pressed. The name uses the product name, the screen size and
 * a PlayerPrefs counter that persists, so names do not repeat between runs.
 */
using UnityEngine;

public class takeScreenShot : MonoBehaviour
{
    string resolution;
    public KeyCode key = KeyCode.G;

    void Start()
    {
    }

    void Update()
    {
        if (Input.GetKeyDown(key))
        {
            resolution = Screen.width.ToString() + "X" + Screen.height.ToString();
            // Example: a 1080X1920 screen with counter 4 gives the product name followed by
            // _ScreenShot-1080X1920-4.png.
            ScreenCapture.CaptureScreenshot(Application.productName + "_ScreenShot-" + resolution + "-" + PlayerPrefs.GetInt("number", 0) + ".png", 1);
            PlayerPrefs.SetInt("number", PlayerPrefs.GetInt("number", 0) + 1);
        }
    }
}
