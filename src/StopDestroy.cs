/*
 * Detaches its object when enabled, grows it to 1.5 times its scale over 0.1 seconds, then
 * destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StopDestroy : MonoBehaviour
{
    void OnEnable()
    {
        transform.parent = null;
    }
    IEnumerator Start()
    {
        LeanTween.scale(this.gameObject, transform.localScale * 1.5f, 0.1f);

        yield return new WaitForSeconds(0.1f);

        Destroy(this.gameObject);
    }


}
