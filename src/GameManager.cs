/*
 * Holds game state: many static flags, counters and positions that any script can read without a
 * reference, and per-level instance fields such as obstacle counts, fire state and prefabs. Awake
 * publishes the instance through the static _gameManager. Update keeps CurrentObstaclestoDestroy
 * from staying below zero.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    public static GameManager _gameManager;

    ///可复燃

    public static bool CanRebirth = true;



    public static bool isEnterStop = false;
    public static int levelNum = 1;

    public static bool isExitGame = true;

    public static bool isGameUI = true;
    public int ObstaclesDestroyed;
	/// <summary>
	/// Static, so it lives on the class rather than the component and keeps its value across scene
	/// loads.
	/// </summary>
	public static int score = 0;
    public static int diamondNum =0;
    public static bool isCdFull=false;
    public static int itemClick=0;

    public static float coolDownSpeed=1;
    //WinUI领取奖励标志
    public static int winStateNum=1;

    //ADManager 视屏记数
    public static int diamondWatchVDNum = 5;

    //WinUI  rewardDiamond总数
    public static int winTotaldiamondNum = 5;

    //ADManager rewardDiamond计数
    public static int rewardNumIndex = 0;

    /// <summary>
    /// Three reward amounts; rewardNumIndex is the counter kept beside them.
    /// </summary>
    public static int[] rewardNums = {5, 3, 2};

    public static bool isSuperBullet=false;
    //领取免费冷却好友标志

    public static bool isCoolDownCDFull = false;

    //是否显示好友推送标志
    public static bool updateFlag = false;

    //查询usercenter是否有能量标志
    public static bool hasPower=false;

    //标识不在cd状态
    public static bool cdNotfullbtn=false;

    public static bool isChoosed=false;
    
    //标识冷却那边进入随机

    public static int CDTYPE = 0;

    /// <summary>
    /// The explicit values 10, 11 and 12 are the numbers the enum members convert to.
    /// </summary>
    public enum CDENUM
    {
        DIAMIOND = 10,
        SUPERBULLT = 11,
        COOLDOWN = 12
    }



    public int CurrentObstaclestoDestroy;
    public bool CanFire;
    public bool LevelComplere;

	public bool GameStarted;

	public Shader TochangeShader ;
    public GameObject RedYelloBox;

    public GameObject jianshePrefab;

    public int CurrentStep;

    public static GameObject playerCamerar;

    public static Vector3 collisionBulletPos = new Vector3(0, 0, 0);

    public static Vector3 playerCamerarPos = new Vector3(0, 0, 0);

    public static Vector3 playerPos = new Vector3(0, 0, 0);

    public static bool isDestroyXuli = false;
    public static int freeCardUIran = 10;

    public static bool isCdReadey = false;



    public static int skinTotalNum = 4;






    void Awake()
    {
        _gameManager = this;
    }
	// Use this for initialization
	void Start () {

       
    }
	
	// Update is called once per frame
	void Update () {
       



        // Every obstacle or treasure hit decrements this counter, so it can go negative; this
        // pulls it back to 0 once per frame.
        if (CurrentObstaclestoDestroy<=0)
        {
            CurrentObstaclestoDestroy = 0;
        }
        

    }
}
