/*
 * Runs a level as one step per tower, with field i as the current step and StepsInLevel as the
 * tower count. Each step enables colliders on the tower's children, sets the obstacle counter, and
 * tweens the tower and its ring up before firing opens. When the tower empties, LateUpdate starts
 * MovePlayer.Move, which sets ReachedNext when the player arrives; LateUpdate then advances i and
 * calls SpawnLevel. On the last tower it flags GameManager.LevelComplere one second later, which
 * stops LateUpdate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelScript : MonoBehaviour
{

	public List<Vector2> RingToActivate = new List<Vector2>(4);

    public bool Finished = false;

    public GameObject[] Towers;

    public PlayerController playerControl;
    public Transform[] Positions;
    public GameObject[] RotatingRings;
    public bool ReachedNext;

    /// <summary>
    /// Current step. It indexes Towers, RotatingRings and ringMaterials alike, so those arrays must
    /// line up by step, and i == StepsInLevel - 1 marks the last step.
    /// </summary>
    public int i;
    public int StepsInLevel; public MeshRenderer[] ringMaterials; 
    public Color FinalColor; public Treasure TreasureScript;

    public GameObject ConfetiEffect;
    public GameObject yanhuaEffect;

	void Awake ()
	{
        foreach(var item  in Towers)
        {
             item.transform.localPosition = new Vector3(0, 0.5f, 0);
        }

	}

		
	void Start ()
	{
        GameUI._Instance.showTexLevel("" + PlayerPrefs.GetInt("WinTime"));
        for(int i=0;i<Towers.Length;i++)
        {
            // Every tower's children lose their colliders except each tower's last child, which is
            // never touched or counted as an obstacle.
            for(int j=0;j<Towers[i].transform.childCount-1;j++)
            {
                Towers[i].transform.GetChild(j).GetComponent<Collider>().enabled = false;
            }
        }
        RingToActivate.Clear();
        StepsInLevel = Towers.Length;
        // The counter is the child count minus one, so 6 children give 5 obstacles.
        GameManager._gameManager.CurrentObstaclestoDestroy = Towers[i].transform.childCount - 1;
		for (int i = 0; i < Towers [this.i].transform.childCount - 1; i++)
			Towers [this.i].transform.GetChild (i).GetComponent<Collider> ().enabled = true;

        LTSeq seq = LeanTween.sequence(true);

        // The tower's y target is its local y plus childCount - 1, reached over 2 s, so a local y
        // of 0.5 with 6 children ends at 5.5.
        seq.append(LeanTween.moveY(Towers[i], Towers[i].transform.localPosition.y + Towers[i].transform.childCount - 1f, 2).setEaseInSine());

        seq.append(LeanTween.moveLocalY(RotatingRings[i], RotatingRings[i].transform.localPosition.y + 0.006f, 1).setEaseOutQuad());

        seq.append(() => {
            ringMaterials[i].materials[0].color = FinalColor;
            ringMaterials[i].materials[2].color = FinalColor;
            GameManager._gameManager.GameStarted = true;
            GameManager._gameManager.CanFire = true;
        });

        StartCoroutine(getPlayerPos());
	}
    private IEnumerator getPlayerPos()
    {
        yield return new WaitForSeconds(0.5f);
        // Runs after a half-second wait. The cached local positions are the rest points that the
        // recoil and shake tweens in PlayerController move around.
        GameManager.playerPos = GameObject.Find("choosedPlayer").transform.localPosition;

        GameManager.playerCamerar = GameObject.Find("Player");
        GameManager.playerCamerarPos = GameObject.Find("Player").transform.localPosition;
    }
		
	void LateUpdate ()
	{
		if (GameManager._gameManager.LevelComplere == false) {
				if (i == FindObjectOfType<LevelScript> ().StepsInLevel - 1)
					if (Towers [i].transform.childCount - 1 == 0) {
						RotatingRings [i].SetActive (false);
					PlayerController._instance.TimeImage.gameObject.SetActive(false);
					GameManager.hasPower = true;
					}

				// A step ends when the tower has no children and the counter is at or below zero;
				// Finished stops this branch from repeating while the player moves.
				if (Towers [i].transform.childCount == 0 && Finished == false && GameManager._gameManager.CurrentObstaclestoDestroy <= 0) {
					ringMaterials [i].materials [0].color = Color.white;
					ringMaterials [i].materials [2].color = Color.white;

					if (i == FindObjectOfType<LevelScript> ().StepsInLevel - 1) {
						if (Towers [i].transform.childCount == 0) {
							Debug.Log ("Level Complete");
                        StartCoroutine(delayLevelComplere());
						playerControl.BossLevel.SetActive(false);
						GameManager._gameManager.GameStarted = false;
						}
					} else {
						// IsMoving blocks firing until MovePlayer.Move clears it and sets
						// ReachedNext.
						playerControl.IsMoving = true;
						Finished = true;
					if (RotatingRings [i] != null) {
						RotatingRings [i].SetActive (false);
					}
							StartCoroutine (FindObjectOfType<MovePlayer> ().Move (1f));
						ringMaterials [i].material.color = Color.white;
					}
				}

				if (ReachedNext) {
					ReachedNext = false;
					Finished = false;
					i += 1;
	            	SpawnLevel (i);
				}
		}
	}
    private IEnumerator delayLevelComplere()
    {
        yield return new WaitForSeconds(1f);
        GameManager._gameManager.LevelComplere = true;

    }
		
	void SpawnLevel (int index)
	{
		// Nothing spawns once index passes the last tower. CanFire comes back through Change one
		// second after the tweens finish.
		GameManager._gameManager.GameStarted = false;
        StartCoroutine(getPlayerPos());
		if (index < StepsInLevel) {
			GameManager._gameManager.CurrentObstaclestoDestroy = Towers[index].transform.childCount - 1;
			for (int i = 0; i < Towers[index].transform.childCount-1; i++) 
			{
				Towers[index].transform.GetChild(i).GetComponent<Collider>().enabled = true;
			}

            LTSeq seq = LeanTween.sequence(true);

            seq.append(LeanTween.moveY(Towers[index], Towers[index].transform.localPosition.y + Towers[index].transform.childCount - 1f, 2).setEaseOutQuad());

            seq.append(LeanTween.moveLocalY(RotatingRings[index], RotatingRings[index].transform.localPosition.y + 0.006f, 1).setEaseInSine());
            seq.append(()=> {
                Invoke("Change", 1f);
                ringMaterials[i].materials[0].color = FinalColor;
                ringMaterials[i].materials[2].color = FinalColor;
                GameManager._gameManager.GameStarted = true;
            });

            // The last step also counts TreasureHealth, so 5 obstacles with a health of 10 make
            // 15.
            if (i == FindObjectOfType<LevelScript> ().StepsInLevel - 1)
				GameManager._gameManager.CurrentObstaclestoDestroy = GameManager._gameManager.CurrentObstaclestoDestroy + TreasureScript.TreasureHealth;

        }
	}

	void Change ()
	{
		GameManager._gameManager.CanFire = true;
	}
}
