using UnityEngine;

public class PlayGame : MonoBehaviour
{
    private GameObject game;
    // Use this for initialization
    void Start()
    {

        // Find returns null when no "Stage Camera" exists, so the depth change is skipped.
        game = GameObject.Find("Stage Camera");
        if (game)
        {
            // Depth 10 draws this camera after cameras with lower depth.
            game.GetComponent<Camera>().depth = 10;
        }
      


    }
}
