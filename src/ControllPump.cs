/*
 * Shows the pump by playing one position tween forward and hides it by playing the same tween in
 * reverse.
 */
using UnityEngine;

public class ControllPump : MonoBehaviour
{
    public TweenPosition tweenPos;
    public TweenRotation tweenRotate;

    public void ShowPump()
    {
        tweenPos.PlayForward();
    }

    public void HidePump()
    {
        tweenPos.PlayReverse();
    }
}
