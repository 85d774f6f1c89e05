/*
 * Finds "Sphere1" on start and rotates it -90 degrees around the forward axis over one second.
 * After a one-second delay, it moves the sphere to (2,0,7) repeatedly with no repeat limit.
 */
using UnityEngine;

public class TestingRigidbodyCS : MonoBehaviour
{
    GameObject ball1;



    private void Start()
    {
        ball1 = GameObject.Find("Sphere1");
        
            LeanTween.rotateAround(ball1, Vector3.forward, -90, 1);
            LeanTween.move(ball1, new Vector3(2, 0,7), 1).setDelay(1).setRepeat(-1);
    }


    private void Update()
    {
      
    }
}
