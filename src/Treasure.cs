/*
 * Watches TreasureHealth and, once it reaches zero, plays a one-time win sequence. The object
 * rises and drops, a firework effect spawns, TrunkDoor swings open, the object turns toward the
 * player, and the two diamond objects swap. It then records the win in PlayerPrefs, adds a diamond
 * reward, and opens either FreeCardUI or WinUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Treasure : MonoBehaviour
{
    public int TreasureHealth;
    bool Complete;
    public int DiamondToEarn;
    public GameObject DiamondObj;
    public GameObject DiamondObj2;
    public GameObject TrunkDoor;

    void Start()
    {
        DiamondObj.SetActive(false);
        DiamondObj2.SetActive(true);
    }

    void Update()
    {
        // Complete makes the sequence start once, even though Update keeps running every frame.
        if (!Complete)
        {
            if (TreasureHealth <= 0)
            {
                Complete = true;
                transform.parent = null;

                StartCoroutine(FinalAct());
            }
        }
    }

    IEnumerator FinalAct()
    {
        FindObjectOfType<LevelScript>().ringMaterials[FindObjectOfType<LevelScript>().ringMaterials.Length - 1].material.color = Color.white;
        LeanTween.moveLocalY(this.gameObject, transform.localPosition.y + 10, 1);
        yield return new WaitForSeconds(1);
        // The position is read after the rise, so the object drops by 10 from where the rise left
        // it and ends about where it began.
        LeanTween.moveLocalY(this.gameObject, transform.localPosition.y - 10, 0.2f).setEaseInQuad();
        yield return new WaitForSeconds(0.2f);

        GameObject _treasure = GameObject.Find("Treasure");
        // The copy of the firework effect is placed at whatever object named "Treasure"
        // GameObject.Find returns.
        GameObject _effect = Instantiate(FindObjectOfType<PlayerController>().yanhuaEffect);
        _effect.transform.position = _treasure.transform.position;


        LeanTween.rotateX(TrunkDoor, transform.localEulerAngles.x - 90, 1);
        Quaternion _TargetRotation = Quaternion.LookRotation(FindObjectOfType<PlayerController>().transform.position - transform.position);
        // Slerp with t of 1 returns the target, so the object faces the player at once.
        transform.rotation = Quaternion.Slerp(transform.rotation, _TargetRotation, 1f);
        yield return new WaitForSeconds(1);
        DiamondObj.SetActive(true);
        DiamondObj2.SetActive(false);


        FindObjectOfType<PlayerController>().yanhuaEffect.SetActive(true);
        yield return new WaitForSeconds(2);
        handlerWin();
        SoundManager._soundManager.play("Win");
        GameManager.hasPower = false;
    }
    private void handlerWin()
    {
        if (PlayerPrefs.GetInt("WinTime") < 100)
        {
            Debug.Log("XXXXXXXXXXXXXXXXXXXXXXXXX");
            Debug.Log(PlayerPrefs.GetInt("WinTime"));
            // WinTime stops growing at 100, so the level number used for scene loading never
            // passes 100.
            PlayerPrefs.SetInt("WinTime", PlayerPrefs.GetInt("WinTime") + 1);
            Debug.Log(PlayerPrefs.GetInt("WinTime"));
            //每10关金币递增4
            int diamondReward = (Mathf.FloorToInt(PlayerPrefs.GetInt("WinTime") / 10) + 1) * 4;
            PlayerPrefs.SetInt("diamondNum", PlayerPrefs.GetInt("diamondNum") + diamondReward);
            GameUI._Instance.showDiamondNum();
        }

        // GetRandomInt includes both ends, so ran < 4 gives the free-card screen 4 times in 11,
        // and only when a video is cached.
        int ran = DW.MathUtil.GetRandomInt(0, 10);
        if (ran < 4 && GameManager.isCdReadey)
        {
            FreeCardUI._Instance.show();
            // freeCardUIran keeps the roll, 0 to 3, that opened the free-card screen.
            GameManager.freeCardUIran = ran;
        }
        else
        {
            WinUI._Instance.show();
        }
    }
}
