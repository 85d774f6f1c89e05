// Stand-in for NGUI (UITweener, TweenPosition, TweenRotation): tweens the local position or rotation between from and to.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    private float factor;
    private int direction;

    // Plays from where the tween stands to its end (to).
    public void PlayForward() { direction = 1; }

    // Plays from where the tween stands back to its start (from).
    public void PlayReverse() { direction = -1; }

    protected virtual void Update()
    {
        if (direction == 0) return;
        factor = duration > 0f ? Mathf.Clamp01(factor + direction * Time.deltaTime / duration) : (direction > 0 ? 1f : 0f);
        OnUpdate(factor);
        if (factor == (direction > 0 ? 1f : 0f)) direction = 0;
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor) { transform.localPosition = from + (to - from) * factor; }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor) { transform.localEulerAngles = from + (to - from) * factor; }
}
