using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StopDestroy : MonoBehaviour
{
    void OnEnable()
    {
        // Detaching from the parent lets the scale-and-destroy run even if the parent moves or is
        // destroyed.
        transform.parent = null;
    }
    IEnumerator Start()
    {
        Vector3 _scale = transform.localScale;
        // Grows to 1.5x over 0.1s, then the wait below lets the tween finish before destroying.
        LeanTween.scale(this.gameObject, _scale * 1.5f, 0.1f);
        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
        }

        yield return new WaitForSeconds(0.1f);

        Destroy(this.gameObject);
    }


}
