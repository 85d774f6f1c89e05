/*
 * On Awake, scales the object's local y position down in proportion to how much wider the screen
 * is than 9:16; narrower screens are left alone.
 */
using UnityEngine;

public class AutoPosYByScreenRatio : MonoBehaviour
{
    void Awake()
    {
        float standRatio = 9.0f / 16.0f;
        float screenRatio = Screen.width * 1.0f / Screen.height;
        // Example: a 1440x1920 screen has ratio 0.75, so the offset is 0.5625 / 0.75 = 0.75 and y
        // shrinks by a quarter.
        float yOffset = standRatio / screenRatio;
        if (yOffset < 0.99f)
        {
            Vector3 tempPos = transform.localPosition;
            tempPos.y = yOffset * tempPos.y;
            transform.localPosition = tempPos;
        }
    }
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
