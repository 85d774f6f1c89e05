/*
 * Plays a short burst on spawn. It doubles the object's scale and lifts it 3 units over 0.5
 * seconds, fades every mesh in meshesh to transparent within 0.3 seconds, then destroys the
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreasureEffect : MonoBehaviour
{
    public GameObject[] meshesh;

    IEnumerator Start()
    {
        LeanTween.scale(this.gameObject, transform.localScale * 2, 0.5f);
        LeanTween.moveLocalY(this.gameObject, transform.localPosition.y + 3, 0.5f);
        foreach (GameObject _mesh in meshesh)
        {
            LeanTween.alpha(_mesh, 0, 0.3f);
        }

        yield return new WaitForSeconds(0.5f);

        Destroy(this.gameObject);
    }
}
