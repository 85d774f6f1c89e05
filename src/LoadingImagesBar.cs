/*
 * Shows loading progress as a list of sprites. SetProgress clamps the value to 0–1, turns on that
 * fraction of the list in list order and hides the rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadingImagesBar : MonoBehaviour {

    [SerializeField]
    private List<UISprite> listImages;

    private float currentProgress;

    public void SetProgress(float p) {
        currentProgress = Mathf.Clamp01(p);
        UpdateProgressBar();
    }

    void UpdateProgressBar() {
        // Example: with 10 images, 0.35 gives floor(3.5) = 3, so images 0–2 show and 3–9 hide. All
        // images show only at 1.0.
        int n = Mathf.FloorToInt(currentProgress * listImages.Count);
        for (int i = 0; i < n; i++) {
            listImages[i].gameObject.SetActive(true);
        }
        for (int j = n; j < listImages.Count; j++) {
            listImages[j].gameObject.SetActive(false);
        }
    }

    // Use this for initialization
    void Start () {
        SetProgress(0);
    }


}
