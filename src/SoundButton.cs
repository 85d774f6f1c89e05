using UnityEngine;

/// <summary>
/// Start and Update have empty bodies, so attaching this does nothing.
/// </summary>
public class SoundButton : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
