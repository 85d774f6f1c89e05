/*
 * Drives one fired bullet, which lives at most three seconds. On a trigger contact it matches the
 * other object's name against Obstacle, Diamond and Treasure, then plays a sound, spawns effects,
 * updates GameManager counters, the static score, PlayerPrefs totals and GameUI, and destroys
 * itself. On a solid contact with an object named Stop, a normal bullet stops the game and runs
 * the fail flow once, guarded by GameManager.isEnterStop. A super bullet instead marks the stop
 * for removal. The two branches of each handler are nearly the same; isSuperBullet picks which one
 * runs.
 */
using UnityEngine;
using System.Collections;

public class BulletScript : MonoBehaviour
{

    /// <summary>
    /// Chooses the branch in both handlers; when true, a Stop hit breaks the stop instead of ending
    /// the game.
    /// </summary>
    public bool isSuperBullet = false;


    // Use this for initialization
    IEnumerator Start()
	{
		// Unity runs Start as a coroutine, so a bullet that hits nothing is still destroyed after
		// 3 seconds.
		yield return new WaitForSeconds (3);
		Destroy (gameObject);
	}
	
	/// <summary>
	/// Coroutine that destroys the bullet 0.9 seconds after it is started.
	/// </summary>
	IEnumerator DestroyGameobj ()
	{
		yield return new WaitForSeconds (0.9f);
		Destroy (gameObject);
	}

	
	/// <summary>
	/// The three name checks are separate ifs, not else-if. Destroy only takes effect at the end of
	/// the frame, so a name that holds two keywords runs both blocks in the same call.
	/// </summary>
	void OnTriggerEnter(Collider incoming)
	{
        // 子弹击中物体后的动画播放

        Debug.Log(GameObject.Find("Player").transform.rotation.y);
        Debug.Log(GameObject.Find("Player").transform.localEulerAngles.y + "localEulerAngles");
        Debug.Log(GameObject.Find("Player").transform.localRotation.y + "localRotation");
        if (isSuperBullet)
        {
            if (incoming.name.Contains("Obstacle"))
            {
                // The splash prefab comes from the first PlayerController found. It spawns 1.5
                // units behind the bullet on z, tilted -90 degrees on x and turned to the Player's
                // current y angle.
                GameObject jianshe = Instantiate(FindObjectOfType<PlayerController>().jianshePrefab, new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z - 1.5f), Quaternion.Euler(new Vector3(-90f, GameObject.Find("Player").transform.localEulerAngles.y, 0)));

                // The integer Random.Range excludes its upper bound, so ran is 0 to 4 and each of
                // the five cases can be picked.
                int ran = UnityEngine.Random.Range(0, 5);
			 switch (ran) {
                 case 0:
                     jianshe.transform.GetComponent<ParticleSystem>().startColor = new Color(0, 0.72156864f, 0.972549f,1);
                     break;
                 case 1:
                     jianshe.transform.GetComponent<ParticleSystem>().startColor = new Color(0.23921569f, 0.94509804f, 0.38431373f ,1);
                     break;
                 case 2:
                     jianshe.transform.GetComponent<ParticleSystem>().startColor = new Color(0.94509804f, 0.21960784f, 0.5882353f,1);
                     break;
                 case 3:
                     jianshe.transform.GetComponent<ParticleSystem>().startColor = new Color(0.6627451f, 0.2627451f, 0.91764706f,1);
                     break;
                 case 4:
                     jianshe.transform.GetComponent<ParticleSystem>().startColor = new Color(0.9529412f, 0.23137255f, 0.5411765f , 1);
                     break;

             }

                if (SoundManager._soundManager)
                {
                    SoundManager._soundManager.play("Hit");

                }

                // The obstacle's parent is tweened to its current world y minus 1 in 0.04 seconds
                // while the obstacle is lifted 1 unit. The obstacle is then detached from the
                // parent, so the parent's tween no longer carries it.
                LeanTween.moveLocalY(incoming.transform.parent.gameObject, incoming.transform.parent.transform.position.y - 1.0f, 0.04f).setEaseInSine();
                incoming.transform.position += new Vector3(0f, 1f, 0f);
                // ObstacleDestroy takes over the hit obstacle. Each hit lowers
                // CurrentObstaclestoDestroy, and GameManager.Update clamps it back to 0 if it goes
                // negative.
                incoming.gameObject.AddComponent<ObstacleDestroy>();
                GameManager._gameManager.ObstaclesDestroyed += 1;
                GameManager._gameManager.CurrentObstaclestoDestroy -= 1;
                GameManager.score++;
                GameUI._Instance.showScore();
                // GetInt returns 0 for a missing key, so the first recorded hit stores 1.
                PlayerPrefs.SetInt("Shots", PlayerPrefs.GetInt("Shots") + 1);

                incoming.transform.parent = null;
                Destroy(this.gameObject);

            }
            if (incoming.name.Contains("Diamond"))
            {
                if (SoundManager._soundManager)
                {
                    SoundManager._soundManager.play("Diamond");

                }

                // A diamond raises both the Gem and diamondNum PlayerPrefs totals by one, adds a
                // point to the score, and removes the diamond itself.
                PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem") + 1);
                GameManager.score++;
                GameUI._Instance.showScore();

                PlayerPrefs.SetInt("diamondNum", PlayerPrefs.GetInt("diamondNum") + 1);
                GameUI._Instance.showDiamondNum();
                Destroy(incoming.gameObject);
                Destroy(this.gameObject);

            }
            if (incoming.name.Contains("Treasure"))
            {
                if (SoundManager._soundManager)
                {
                    SoundManager._soundManager.play("Hit");

                }

                // A treasure is not destroyed here: each hit spawns a RedYelloBox at its pose and
                // takes one point of TreasureHealth.
                Instantiate(GameManager._gameManager.RedYelloBox, incoming.transform.position, incoming.transform.rotation);
                GameManager._gameManager.CurrentObstaclestoDestroy -= 1;
                incoming.GetComponent<Treasure>().TreasureHealth -= 1;
                Destroy(this.gameObject);
                // Ends the handler once the bullet has been spent on the treasure.
                return;

            }
        }
        else
        {
            if (incoming.name.Contains("Obstacle"))
            {
                GameObject jianshe = Instantiate(FindObjectOfType<PlayerController>().jianshePrefab, new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z - 1.5f), Quaternion.Euler(new Vector3(-90f, GameObject.Find("Player").transform.localEulerAngles.y, 0)));

                int ran = UnityEngine.Random.Range(0, 5);

                switch (ran)
                {
                    case 0:
                        jianshe.transform.GetComponent<ParticleSystem>().startColor = new Color(0, 0.72156864f, 0.972549f, 1);
                        break;
                    case 1:
                        jianshe.transform.GetComponent<ParticleSystem>().startColor = new Color(0.23921569f, 0.94509804f, 0.38431373f, 1);
                        break;
                    case 2:
                        jianshe.transform.GetComponent<ParticleSystem>().startColor = new Color(0.94509804f, 0.21960784f, 0.5882353f, 1);
                        break;
                    case 3:
                        jianshe.transform.GetComponent<ParticleSystem>().startColor = new Color(0.6627451f, 0.2627451f, 0.91764706f, 1);
                        break;
                    case 4:
                        jianshe.transform.GetComponent<ParticleSystem>().startColor = new Color(0.9529412f, 0.23137255f, 0.5411765f, 1);
                        break;
                }

                if (SoundManager._soundManager)
                {
                    SoundManager._soundManager.play("Hit");



                }
                // The same obstacle handling as the super branch, except that the parent's drop
                // tween takes 0.02 seconds.
                LeanTween.moveLocalY(incoming.transform.parent.gameObject, incoming.transform.parent.transform.position.y - 1.0f, 0.020f).setEaseInSine();
                incoming.transform.position += new Vector3(0f, 1f, 0f);
                incoming.gameObject.AddComponent<ObstacleDestroy>();
                GameManager._gameManager.ObstaclesDestroyed += 1;
                GameManager._gameManager.CurrentObstaclestoDestroy -= 1;
                GameManager.score++;
                GameUI._Instance.showScore();
                PlayerPrefs.SetInt("Shots", PlayerPrefs.GetInt("Shots") + 1);

                incoming.transform.parent = null;
                Destroy(this.gameObject);

            }
            if (incoming.name.Contains("Diamond"))
            {
                if (SoundManager._soundManager)
                {
                    SoundManager._soundManager.play("Diamond");

                }

                PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem") + 1);
                GameManager.score++;
                GameUI._Instance.showScore();

                PlayerPrefs.SetInt("diamondNum", PlayerPrefs.GetInt("diamondNum") + 1);
                GameUI._Instance.showDiamondNum();
                Destroy(incoming.gameObject);
                Destroy(this.gameObject);

            }
            if (incoming.name.Contains("Treasure"))
            {
                if (SoundManager._soundManager)
                {
                    SoundManager._soundManager.play("Hit");

                }

                Instantiate(GameManager._gameManager.RedYelloBox, incoming.transform.position, incoming.transform.rotation);
                GameManager._gameManager.CurrentObstaclestoDestroy -= 1;
                incoming.GetComponent<Treasure>().TreasureHealth -= 1;
                Destroy(this.gameObject);

            }
        }
    }
	
	/// <summary>
	/// Handles non-trigger contacts; only objects whose collider name contains Stop are acted on.
	/// </summary>
	void OnCollisionEnter(Collision incoming)
	{

        if (isSuperBullet)
        {
            if (incoming.collider.name.Contains("Stop"))
            {
                // The StopDestroy component goes onto the first child of the stop's parent, not
                // onto the collider that was hit.
                incoming.collider.transform.parent.GetChild(0).gameObject.AddComponent<StopDestroy>();
                Destroy(this.gameObject);
            }
        }
        else
        {
            if (incoming.collider.name.Contains("Stop"))
            {

                // GameStarted is cleared on every Stop hit. isEnterStop lets the rebirth or fail
                // flow start only once, until closeStopEnter clears it.
                GameManager._gameManager.GameStarted = false;
                if (!GameManager.isEnterStop)
                {
                    GameManager.isEnterStop = true;
                    // While CanRebirth is set, the ad check for level_fail_mfzs is used; otherwise
                    // the fail window opens at once.
                    if (GameManager.CanRebirth)
                    {
                        ADManager.Instance.IsAdReady("level_fail_mfzs");
                    }
                    else
                    {

                        FailUI_FallBall._Instance.show();

                    }
                }

                if (SoundManager._soundManager)
                {
                    // The fail sound plays on every Stop hit, including repeats after the flow has
                    // started.
                    SoundManager._soundManager.play("Fail");

                }

            }

        }


    }

    /// <summary>
    /// Clears the guard so the next Stop hit runs the fail flow again.
    /// </summary>
    void closeStopEnter()
    {
        GameManager.isEnterStop = false;
    }


}
