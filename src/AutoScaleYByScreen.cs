/*
 * On Awake, when the screen is wider than 9:16, sets the y scale to the 9:16-to-screen ratio. When
 * forceX is set, it also sets the x scale to that ratio.
 */
using UnityEngine;


public class AutoScaleYByScreen : MonoBehaviour {

    public bool forceX = false;
    // Use this for initialization
    void Awake () {
        float standRatio = 9.0f / 16.0f;
        float screenRatio = Screen.width * 1.0f / Screen.height;
        float yOffset = standRatio / screenRatio;
        // Screens at or near 9:16 give about 1, and narrower ones give more than 1, so this
        // threshold leaves their scale unchanged.
        if (yOffset < 0.99f)
        {
            Vector3 tempScale = transform.localScale;
            if (forceX)
            {
                tempScale.x = yOffset;
            }
            tempScale.y = yOffset;
            transform.localScale = tempScale;
        }
    }
}
