/*
 * Plays an obstacle's removal: with a swapped shader and its collider off, it doubles in scale,
 * fades, and is destroyed after half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObstacleDestroy : MonoBehaviour
{
	 void OnEnable ()
	{
		// Detaching lowers the former parent's child count at once.
		transform.parent = null;
		foreach(Material item in GetComponent<MeshRenderer>().materials)
			item.shader = GameManager._gameManager.TochangeShader;
	}

	IEnumerator Start ()
	{
		GetComponent<Collider> ().enabled = false;

        LeanTween.scale(this.gameObject,transform.localScale* 2f, 0.5f);
        LeanTween.alpha(this.gameObject,0f, 0.3f);
        yield return new WaitForSeconds (0.5f);
		Destroy (gameObject);
	}
}
