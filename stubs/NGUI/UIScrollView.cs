// Stand-in for NGUI (UIScrollView): scrolls its content, the children of its object.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    // Moves the content up by delta.
    public void Scroll(float delta)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            Vector3 p = child.localPosition;
            p.y += delta;
            child.localPosition = p;
        }
    }
}
