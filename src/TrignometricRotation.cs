/*
 * Swings an object about its starting local angles, each axis on its own sine wave with amplitude
 * AngleLimit and angular frequency RotationFrequency in radians per second.
 */
using UnityEngine;

public class TrignometricRotation : MonoBehaviour
{
    public Vector3 AngleLimit;
    public Vector3 RotationFrequency;
    Vector3 FinalRotation, StartRotation;


    // Start is called before the first frame update
    void Start()
    {
        StartRotation = transform.localEulerAngles; //保留物体初始角度

    }

    // Update is called once per frame
    void Update()
    {

        // Example: AngleLimit.z of 30 and RotationFrequency.z of 2 give a swing of plus or minus
        // 30 degrees every π seconds. The time base restarts at each level load.
        FinalRotation.x = StartRotation.x + Mathf.Sin(Time.timeSinceLevelLoad * RotationFrequency.x) * AngleLimit.x;
        FinalRotation.y = StartRotation.y + Mathf.Sin(Time.timeSinceLevelLoad * RotationFrequency.y) * AngleLimit.y;
        FinalRotation.z = StartRotation.z + Mathf.Sin(Time.timeSinceLevelLoad * RotationFrequency.z) * AngleLimit.z;

        transform.localEulerAngles = new Vector3(FinalRotation.x, FinalRotation.y, FinalRotation.z);
    }
}
