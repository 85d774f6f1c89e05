/*
 * Walks the player along LevelScript's Positions between steps. Move tweens through two positions
 * per call, one second each, then sets LevelScript.ReachedNext, clears IsMoving and increments
 * GameManager.CurrentStep; meanwhile LateUpdate turns the player toward the current target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovePlayer : MonoBehaviour
{
    public float damping = 6f;
	public int Index;
	public Transform[] Pos;
	// Use this for initialization
	void Start ()
	{
		Pos = FindObjectOfType<LevelScript> ().Positions;
	}

	public IEnumerator Move (float delay)
	{
		Debug.Log(Pos[Index].position);
		yield return new WaitForSeconds (delay);
		if (Index < FindObjectOfType<MovePlayer> ().Pos.Length)
        {
			GameManager._gameManager.CanFire = false;
			// Index points at the last position reached, so later calls first step past it: the
			// first call visits Pos[0] and Pos[1], and the second visits Pos[2] and Pos[3].
			if (GameManager._gameManager.CurrentStep > 0) {
				Index += 1;
			}
			LeanTween.move(this.gameObject, Pos [Index].position, 1f);
			yield return new WaitForSeconds(1f);
			Index += 1;
			LeanTween.move(this.gameObject, Pos [Index].position, 1f);
			yield return new WaitForSeconds (1f);
				FindObjectOfType<LevelScript> ().ReachedNext = true;
				GetComponent<PlayerController> ().IsMoving = false;
				GameManager._gameManager.CurrentStep++;
        }
    }

	void LateUpdate ()
    {
		    if (GetComponent<PlayerController>().IsMoving && !FindObjectOfType<GameManager>().CanFire)
            {
				    Quaternion rotation = Quaternion.LookRotation(Pos[Index].position - transform.position);
			        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
            }
    }
}
