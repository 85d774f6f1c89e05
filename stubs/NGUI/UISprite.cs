// Stand-in for NGUI (UISprite): a sprite widget on a GameObject (LoadingImagesBar shows and hides them).
using UnityEngine;

public class UISprite : MonoBehaviour
{
}
