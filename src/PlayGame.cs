/*
 * On Start, finds "Stage Camera" and, if it exists, sets its depth to 10 so it draws after
 * lower-depth cameras.
 */
using UnityEngine;

public class PlayGame : MonoBehaviour
{
    private GameObject stageCamera;
    // Use this for initialization
    void Start()
    {

        stageCamera = GameObject.Find("Stage Camera");
        if (stageCamera)
        {
            stageCamera.GetComponent<Camera>().depth = 10;
        }
      


    }
}
