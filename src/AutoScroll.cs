using UnityEngine;

/// <summary>
/// Scrolls by scrollSpeed per second. scrollView must be assigned.
/// </summary>
public class AutoScroll : MonoBehaviour
{
    [Tooltip("Unit per seconds")]
    public float scrollSpeed = 0.05f;
    public UIScrollView scrollView;

    // Update is called once per frame
    void Update()
    {
        scrollView.Scroll(scrollSpeed * Time.deltaTime);
    }
}
