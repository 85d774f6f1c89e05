/*
 * Holds one touch's finger id, phase and position. Phase starts as Canceled and position as zero
 * until they are assigned.
 */
using UnityEngine;


public class TouchCover
{
    public int fingerId;
    public UnityEngine.TouchPhase phase = UnityEngine.TouchPhase.Canceled;
    public UnityEngine.Vector3 position = UnityEngine.Vector3.zero;
    public TouchCover (int _fingerId)
    {
        this.fingerId = _fingerId;
    }

    public void Reset()
    {
    }

}
