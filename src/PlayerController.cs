/*
 * Drives the player's weapon: it instantiates four selectable models under the Player object,
 * fires rate-limited bullets while GameManager allows it, and runs a charged attack. CreateBullet
 * starts a two-second charge on the shake camera. Update then switches to a burst of super bullets
 * every 0.1 s plus a shock object; the burst's length depends on the obstacle counter, and CanFire
 * is restored at its end. Normal shots drain a cooldown mask in GameUI that refills each frame,
 * and the counter text and boss panel are refreshed every frame from LevelScript and GameManager
 * state.
 */
using System.Collections;
using System.Collections.Generic; 
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {
    /// <summary>
    /// Length in seconds of the charge started by CreateBullet.
    /// </summary>
    private float xuliEndTime = 2f;
    public Transform ShootPosition;
    public Transform  xuliPosition;
	public float ShootDelay;
	public GameObject BulletPrefab;
    public GameObject superBulletPrefab;
    public GameObject chongjiPrefab;
    private GameObject chongjiObj;
    public GameObject xuli;
    private float superBulletNum = 12f;
    public GameObject ObstacleToDestroy;
	public Text CurrentObstacleToDestroytext;
	/// <summary>
	/// Set in Awake; LevelScript reads TimeImage through it.
	/// </summary>
	public static PlayerController _instance;



    private Vector3 tankPos;
    private GameObject tank;
    private GameObject player;
    private GameObject canvas;
    private GameObject HuoPao;
    private GameObject HuoPao1;
    private GameObject HuoPao2;
    private GameObject HuoPao3;
    private GameObject HuoPao4;
    /// <summary>
    /// Charge state: xuliFlag is true from CreateBullet until xuliTimer reaches xuliEndTime, and
    /// createdXuli is the charge effect to destroy at that point.
    /// </summary>
    private float xuliTimer;
    private bool xuliFlag;
    private GameObject createdXuli;
    private GameObject mainCamera;
    private GameObject douDongCamera;

    public GameObject choosePlayer;

    public GameObject jianshePrefab;
    public GameObject yanhuaEffect;
    public Image TimeImage;
    public float fireRate;
    /// <summary>
    /// Earliest Time.time for the next normal shot.
    /// </summary>
    private float nextFire;
    public float force;
    public float maxTime;
    /// <summary>
    /// Grows by frame time, up to maxTime, on frames where the fire condition fails.
    /// </summary>
    public float timefirfire;
    public Transform Player;
    public MovePlayer movePlayer;
    public bool IsMoving;
    public GameObject BossLevel;
    public Vector3 playerPos;
    void Awake ()
	{
		_instance = this;

    }
	void Start ()
	{

            mainCamera = GameObject.Find("Main Camera");
            douDongCamera = GameObject.Find("DouDongCamera");
            douDongCamera.gameObject.SetActive(false);
            tank = GameObject.Find("Cube");
            tank.SetActive(false);
            player = GameObject.Find("Player");

            // Four models are made from Resources cube1 to cube4, all named choosedPlayer and
            // parented to Player. Only cube1's copy stays active, and it sits 1.15 units higher
            // than the others.
            HuoPao1 = Resources.Load<GameObject>("cube1");
            HuoPao1 = Instantiate(HuoPao1, new Vector3(transform.position.x, transform.position.y + 1.15f, transform.position.z), Quaternion.Euler(new Vector3(270f, 0, 0)));
            HuoPao1.name = "choosedPlayer";
            HuoPao1.gameObject.transform.SetParent(player.transform);


            HuoPao2 = Resources.Load<GameObject>("cube2");
            HuoPao2 = Instantiate(HuoPao2, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.Euler(new Vector3(155, 0, 170)));
            HuoPao2.name = "choosedPlayer";
            HuoPao2.gameObject.transform.SetParent(player.transform);
            HuoPao2.SetActive(false);

            HuoPao3 = Resources.Load<GameObject>("cube3");
            HuoPao3 = Instantiate(HuoPao3, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.Euler(new Vector3(90, 0, 180)));
            HuoPao3.name = "choosedPlayer";
            HuoPao3.gameObject.transform.SetParent(player.transform);
            HuoPao3.SetActive(false);

            HuoPao4 = Resources.Load<GameObject>("cube4");
            HuoPao4 = Instantiate(HuoPao4, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.Euler(new Vector3(270, 0, 0)));
            HuoPao4.name = "choosedPlayer";
            HuoPao4.gameObject.transform.SetParent(player.transform);
            HuoPao4.SetActive(false);

            canvas = gameObject.transform.Find("Canvas").gameObject;
            if (canvas != null)
            {
                canvas.gameObject.SetActive(false);
            }
          
            if (GameManager.isChoosed)
            {
                chooseplayerCube();
            }
            // Low win counts fire more slowly: a WinTime of 1 or less gives a shot every 0.12 s,
            // about 8 per second; otherwise it is every 0.08 s, about 12 per second.
            if (PlayerPrefs.GetInt("WinTime") <= 1)
            {
                fireRate = 0.12f;
            }
            else
            {
                fireRate = 0.08f;
            }
            // Of the four same-named models only one is active, so this returns the selected one,
            // which the recoil and charge tweens move.
            choosePlayer = GameObject.Find("choosedPlayer");
    }
    /// <summary>
    /// Rebuilds the same setup as Start, adds another set of four models on each call, and always
    /// uses the faster 0.08 s fire rate.
    /// </summary>
    public void show()
    {
        mainCamera = GameObject.Find("Main Camera");
        // Find skips inactive objects, so after Start has hidden them the ones found then are kept.
        douDongCamera = GameObject.Find("DouDongCamera") ?? douDongCamera;
        if (douDongCamera.gameObject)
        {
            douDongCamera.gameObject.SetActive(false);
        }
        tank = GameObject.Find("Cube") ?? tank;
        tank.SetActive(false);
        player = GameObject.Find("Player");

        HuoPao1 = Resources.Load<GameObject>("cube1");
        HuoPao1 = Instantiate(HuoPao1, new Vector3(transform.position.x, transform.position.y + 1.15f, transform.position.z), Quaternion.Euler(new Vector3(270f, 0, 0)));
        HuoPao1.name = "choosedPlayer";
        HuoPao1.gameObject.transform.SetParent(player.transform);


        HuoPao2 = Resources.Load<GameObject>("cube2");
        HuoPao2 = Instantiate(HuoPao2, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.Euler(new Vector3(155, 0, 170)));
        HuoPao2.name = "choosedPlayer";
        HuoPao2.gameObject.transform.SetParent(player.transform);
        HuoPao2.SetActive(false);

        HuoPao3 = Resources.Load<GameObject>("cube3");
        HuoPao3 = Instantiate(HuoPao3, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.Euler(new Vector3(90, 0, 180)));
        HuoPao3.name = "choosedPlayer";
        HuoPao3.gameObject.transform.SetParent(player.transform);
        HuoPao3.SetActive(false);

        HuoPao4 = Resources.Load<GameObject>("cube4");
        HuoPao4 = Instantiate(HuoPao4, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.Euler(new Vector3(270, 0, 0)));
        HuoPao4.name = "choosedPlayer";
        HuoPao4.gameObject.transform.SetParent(player.transform);
        HuoPao4.SetActive(false);

        canvas = gameObject.transform.Find("Canvas").gameObject;
        if (canvas != null)
        {
            canvas.gameObject.SetActive(false);
        }

        if (GameManager.isChoosed)
        {
            chooseplayerCube();
        }
        fireRate = 0.08f;
        choosePlayer = GameObject.Find("choosedPlayer");
    }

    private void hidePlayer()
    {
        // Transform.Find returns the first child named choosedPlayer, active or not.
        GameObject child = player.transform.Find("choosedPlayer").gameObject;
        if (child)
        {
            child.SetActive(false);
        }
    }

    public void chooseplayerCube()
    {
        Debug.Log(GameManager.itemClick+ "GameManager.itemClickGameManager.itemClick");
        // 0 leaves the cube1 model active; 1 to 3 activate the model from cube2 to cube4 and hide
        // the rest; other values change nothing.
        switch (GameManager.itemClick)
        {
            case 0:
                break;
            case 1:
                HuoPao1.SetActive(false);
                HuoPao3.SetActive(false);
                HuoPao4.SetActive(false);
                HuoPao2.SetActive(true);
                HuoPao = HuoPao2;
                break;
            case 2:
                HuoPao1.SetActive(false);
                HuoPao2.SetActive(false);
                HuoPao4.SetActive(false);
                HuoPao3.SetActive(true);
                HuoPao = HuoPao3;
                break;
            case 3:
                HuoPao1.SetActive(false);
                HuoPao2.SetActive(false);
                HuoPao3.SetActive(false);
                HuoPao4.SetActive(true);
                HuoPao = HuoPao4;
                break;
        }

    }


	/// <summary>
	/// Starts the charge: firing stops, the shake camera replaces the main one, and the charge
	/// effect is parented to xuliPosition. Update ends the charge after xuliEndTime.
	/// </summary>
	public void CreateBullet ()
	{
        GameManager._gameManager.CanFire = false;
        mainCamera.SetActive(false);
        douDongCamera.SetActive(true);
        createdXuli = Instantiate(xuli, xuliPosition.position, Quaternion.Euler(new Vector3(90f, 0, 0)));
        createdXuli.transform.SetParent(xuliPosition);
        xuliFlag = true;

	}

    public void CreateSuperBullet()
    {
            GameObject createdBullet = Instantiate(superBulletPrefab, ShootPosition.position, ShootPosition.rotation);
            // Super bullets fly at twice the normal bullet speed.
            createdBullet.GetComponent<Rigidbody>().velocity = force * 2f * ShootPosition.forward;
            createdBullet.GetComponent<BulletScript>().isSuperBullet = true;
    }
    public void CreatechongjiObj()
    {
        // Stored in chongjiObj, which Update destroys when the burst ends.
        chongjiObj = Instantiate(chongjiPrefab, new Vector3(ShootPosition.position.x, ShootPosition.position.y + 1, ShootPosition.position.z), ShootPosition.rotation);
    }
    IEnumerator updateBeFale()
    {
        yield return new WaitForSeconds(1f);
        GameManager.updateFlag = false;
    }

    private float endCreateBullte;
    private float nextCamMove;
    void Update ()
	{
        if (xuliFlag)
        {
            xuliTimer += Time.deltaTime;
            // Every 0.1 s the model is shaken by two 0.025 s tweens, to 0.1 below and then 0.1
            // above its cached rest z.
            if (Time.time > nextCamMove)
            {
                nextCamMove = Time.time + 0.1f;
                LTSeq seq = LeanTween.sequence(true);

                seq.append(LeanTween.moveLocalZ(choosePlayer, GameManager.playerPos.z - 0.1f, 0.025f).setEaseLinear());

                seq.append(LeanTween.moveLocalZ(choosePlayer, GameManager.playerPos.z + 0.1f, 0.025f).setEaseLinear());
            }
            // After 2 s, if the effect still exists, it is removed. The burst is armed through
            // isDestroyXuli with endCreateBullte reset to 0, the main camera returns, and
            // coolDownSpeed feeds RotateScript's y-speed multiplier.
            if (xuliTimer >= xuliEndTime)
            {
                xuliTimer = 0;
                xuliFlag = false;
                if(createdXuli != null)
                {
                    Destroy(createdXuli);
                    GameManager.isDestroyXuli = true;
                    endCreateBullte = 0f;
                    mainCamera.SetActive(true);
                    douDongCamera.SetActive(false);
                    GameManager.coolDownSpeed = 1;
                }


            }
        }

        if (GameManager.isDestroyXuli)
        {
            // nextCamMove is shared with the charge shake, so the burst also ticks every 0.1 s and
            // fires one super bullet per tick.
            if (Time.time > nextCamMove)
            {
                nextCamMove = Time.time + 0.1f;
                CreateSuperBullet();
                if (GameManager._gameManager.CurrentObstaclestoDestroy < 1.1f)
                {
                    // An endCreateBullte at or below 0.01 means the burst's end time is not set
                    // yet; it is 0 right after the charge.
                    if (endCreateBullte <= 0.01f)
                    {
                        Debug.Log("CreateBullet1CreateBullet1");
                        // With a counter below 1.1 the burst lasts 0.1 s per remaining obstacle: 1
                        // left gives 0.1 s, and 0 left ends the burst at the next tick.
                        endCreateBullte = Time.time + 0.1f * GameManager._gameManager.CurrentObstaclestoDestroy;
                        CreatechongjiObj();
                    }
                    // Ending clears the burst, destroys the shock object and lets normal firing
                    // resume.
                    if (Time.time > endCreateBullte)
                    {
                        GameManager.isDestroyXuli = false;
                        Destroy(chongjiObj);
                        GameManager._gameManager.CanFire = true;
                    }
                }
                else
                {
                    if (endCreateBullte <= 0.01f)
                    {
                        Debug.Log("CreateBullet1CreateBullet1");
                        // Otherwise the burst runs for a fixed 1.2 s, about 12 super bullets at
                        // one per 0.1 s tick.
                        endCreateBullte = Time.time + 1.2f;
                        CreatechongjiObj();
                    }
                    if (Time.time > endCreateBullte)
                    {
                        Debug.Log("endCreateBullteendCreateBullteendCreateBullte");
                        GameManager.isDestroyXuli = false;
                        Destroy(chongjiObj);
                        GameManager._gameManager.CanFire = true;
                    }
                }
                
            }
        }


        // The cooldown mask refills by 0.1 per frame up to 78, so its refill rate depends on the
        // frame rate.
        if (!GameManager.isCdFull){
            GameUI._Instance.mask.y += 0.1f;
            if(GameUI._Instance.mask.y >= 78)
            {
                GameUI._Instance.mask.y = 78;
            }
        }
		// Normal fire needs the cdNotfullbtn flag, a standing player, a started game and CanFire;
		// nextFire then spaces shots by fireRate.
		if (GameManager.cdNotfullbtn && !IsMoving && GameManager._gameManager.GameStarted && GameManager._gameManager.CanFire) {
            if (GameManager.cdNotfullbtn && Time.time > nextFire)
            {
                if (!GameManager.isCdFull)
                {
                    // Each shot drains the mask by 4 while isCdFull is false. From 78, ignoring
                    // refill, the 20th shot takes it to -2 and cdFull is called.
                    GameUI._Instance.mask.y -= 4f;
                }
                if (GameUI._Instance.mask.y <= 0 && !GameManager.isCdFull)
                {
                    GameUI._Instance.cdFull();
                }
                nextFire = Time.time + fireRate;

                // This field holds the world position, while the recoil tweens use the local rest
                // z cached in GameManager.playerPos.
                playerPos = player.transform.position;
                LTSeq seq = LeanTween.sequence(true);

                // Recoil uses two 0.03 s tweens that move the model to 0.1 below and then 0.1
                // above its rest z.
                seq.append(LeanTween.moveLocalZ(choosePlayer, GameManager.playerPos.z - 0.1f, 0.03f).setEaseInSine());

                seq.append(LeanTween.moveLocalZ(choosePlayer, GameManager.playerPos.z + 0.1f, 0.03f).setEaseInSine());


                GameObject createdBullet = Instantiate(BulletPrefab, ShootPosition.position, ShootPosition.rotation);
                createdBullet.GetComponent<Rigidbody>().velocity = force * ShootPosition.forward;
            }
        }
        else if (timefirfire < maxTime)
        {
            timefirfire += Time.deltaTime;
        }
       

        	// The counter panel hides while the player moves; otherwise it shows, and the boss
        	// panel is active only on LevelScript's last step.
        	if (IsMoving)
        {
            CurrentObstacleToDestroytext.transform.parent.gameObject.SetActive(false);
        }
        else
        {
		if (FindObjectOfType<LevelScript>().i == FindObjectOfType<LevelScript>().StepsInLevel - 1) {
				BossLevel.SetActive (true);
		} else {
				BossLevel.SetActive (false);
		}
            CurrentObstacleToDestroytext.transform.parent.gameObject.SetActive(true);
        }

		// Rewritten every frame, so the text follows the counter each frame.
		CurrentObstacleToDestroytext.text = GameManager._gameManager.CurrentObstaclestoDestroy.ToString();

    }
}
