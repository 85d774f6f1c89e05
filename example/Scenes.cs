// Unity's part for the scenes: the build list, and the objects each scene holds, made when it loads
// (as Unity does from the scene files: fields set, then Awake). Sizes in units; all art is blank.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public const string Hub = "Game/MainScene/MainScene";
    public const string Level = "Game/FallBall/Game/Scenes/Level";
    public const string FallBallMenu = "Game/FallBall/Game/Scenes/Menu";
    // Other games' scenes as the code loads them: their code is not in this project, so they load empty.
    public static readonly string[] Others = {
        "Game/SaveBall/Scenes/StartScene", "Game/JumpBall/Scenes/MainScene", "Game/RollBall/_SnowBallio/Scenes/Main",
        "Game/HitBall/Scenes/MainScene", "Game/PianoGame/Scenes/ScenesManager", "Game/HoleBall/Scenes/Start",
        "Game/PianoGame/Scenes/MainGame", "Game/PianoGame/Scenes/SettingUI", "Game/PianoGame/Scenes/LivesPopup",
        "Game/PianoGame/Scenes/IAP" };

    // Speed of the rings (degrees a second): each "Stop" block starts on the far side of its tower and
    // crosses the shooting line 180 / RingSpeed seconds after the level loads, then every 360 / RingSpeed.
    public const float RingSpeed = 20;

    /// <summary>Fills the build list (0 the hub, 1..100 FallBall's levels, then the menu and the
    /// other games' scenes) and makes each scene's objects when it loads. Call it again after
    /// EngineHost.Reset.</summary>
    public static void Install()
    {
        EngineHost.BuildList.Clear();
        EngineHost.BuildList.Add(Hub);
        for (int i = 1; i <= 100; i++) EngineHost.BuildList.Add(Level + i);
        EngineHost.BuildList.Add(FallBallMenu);
        EngineHost.BuildList.AddRange(Others);
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.buildIndex == 0) MakeHub();
        else if (scene.buildIndex <= 100 && scene.buildIndex > 0) MakeLevel();
        else if (scene.buildIndex == 101) MakeFallBallMenu();
    }

    public static void MakeHub()
    {
        new GameObject("UI").AddComponent<MainSceneUI>();
        new GameObject("ExitScript").AddComponent<ExitScript>();
        new GameObject("PayManager").AddComponent<PayManager>();
    }

    public static void MakeFallBallMenu()
    {
        new GameObject("MainUI").AddComponent<MainUI_FallBall>();
        new GameObject("GameManager").AddComponent<GameManager>();
        GameObject audio = Inactive("AudioManager");
        string[] names = { "BG", "Hit", "Diamond", "Fail", "FullCd", "BulletFire", "Revive", "Win" };
        Sound[] sounds = new Sound[names.Length];
        for (int i = 0; i < names.Length; i++)
            sounds[i] = new Sound { name = names[i], volume = 1, pitch = 1, loop = i == 0 };
        audio.AddComponent<SoundManager>().sounds = sounds;
        audio.SetActive(true);
        new GameObject("ADManager").AddComponent<ADManager>();
    }

    /// <summary>A level: the player at the origin shoots along +z at height 1, a "Diamond" 3 ahead; the
    /// first tower (3 blocks and a base) stands 6 ahead, the boss tower (3 blocks and the "Treasure") 5 to
    /// the right of it, faced from Positions' last point. From the load: the first tower can be shot at
    /// 3 s; its Stop crosses the line from about 7.7 s to 10.3 s (again every 18 s); after the first tower
    /// falls the walk takes 3 s and the boss tower can be shot 4 s later.</summary>
    public static void MakeLevel()
    {
        GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
        gm.TochangeShader = Shader.Find("Standard");
        gm.RedYelloBox = Prefab("RedYelloBox");
        gm.RedYelloBox.AddComponent<TreasureEffect>().meshesh = new GameObject[0];

        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("DouDongCamera").AddComponent<Camera>();
        new GameObject("Cube");

        GameObject player = new GameObject("Player");
        Make("Canvas", player.transform, 0, 2, 0);
        GameObject hud = new GameObject("HUD");
        PlayerController pc = player.AddComponent<PlayerController>();
        pc.ShootPosition = Make("ShootPosition", player.transform, 0, 1, 1).transform;
        pc.xuliPosition = Make("xuliPosition", player.transform, 0, 1, 1).transform;
        pc.BulletPrefab = Bullet("Bullet");
        pc.superBulletPrefab = Bullet("SuperBullet");
        pc.chongjiPrefab = Prefab("chongji");
        pc.xuli = Prefab("xuli");
        pc.jianshePrefab = Prefab("jianshe");
        pc.jianshePrefab.AddComponent<ParticleSystem>();
        pc.yanhuaEffect = Prefab("yanhua");
        pc.TimeImage = Make("TimeImage", hud.transform, 0, 0, 0).AddComponent<Image>();
        pc.CurrentObstacleToDestroytext = Make("Text", Make("Counter", hud.transform, 0, 0, 0).transform, 0, 0, 0).AddComponent<Text>();
        pc.BossLevel = Make("BossLevel", hud.transform, 0, 0, 0);
        pc.force = 20;
        pc.maxTime = 1;
        pc.Player = player.transform;
        pc.movePlayer = player.AddComponent<MovePlayer>();

        GameObject diamond = Make("Diamond", null, 0, 1, 3);
        diamond.transform.localScale = Vector3.one * 0.5f;
        diamond.AddComponent<BoxCollider>().isTrigger = true;

        GameObject positions = new GameObject("Positions");
        GameObject level = Inactive("Level");
        LevelScript ls = level.AddComponent<LevelScript>();
        ls.Towers = new GameObject[2];
        ls.RotatingRings = new GameObject[2];
        ls.ringMaterials = new MeshRenderer[2];
        for (int t = 0; t < 2; t++)
        {
            Transform spot = Make("Spot" + (t + 1), null, 5 * t, 0, 6).transform;
            GameObject tower = Make("Tower", spot, 0, 0.5f, 0);
            // Three blocks under the last child: after the rise of 3 units the lowest is at height 1.
            for (int k = 0; k < 3; k++) Block("Obstacle", tower.transform, -2.5f + k);
            if (t == 0) Block("Obstacle", tower.transform, 0.5f);
            else ls.TreasureScript = MakeTreasure(tower.transform);
            GameObject ring = Make("Ring", spot, 0, 0, 0);
            ring.transform.localEulerAngles = new Vector3(0, 180, 0);
            RotateScript rotate = ring.AddComponent<RotateScript>();
            rotate.Type = RoataionType.JustRotation;
            rotate.Speed = new Vector3(0, RingSpeed, 0);
            MeshRenderer ringRenderer = ring.AddComponent<MeshRenderer>();
            ringRenderer.materials = new[] { Blank(), Blank(), Blank() };
            GameObject stop = Make("Stop", ring.transform, 0, 1, -1.5f);
            stop.transform.localScale = new Vector3(1, 1, 0.3f);
            stop.AddComponent<BoxCollider>();
            ls.Towers[t] = tower;
            ls.RotatingRings[t] = ring;
            ls.ringMaterials[t] = ringRenderer;
        }
        ls.Positions = new[] { Make("P1", positions.transform, 5, 0, -2).transform, Make("P2", positions.transform, 5, 0, 0).transform };
        ls.playerControl = pc;
        ls.FinalColor = Color.white;
        ls.yanhuaEffect = pc.yanhuaEffect;
        level.SetActive(true);
    }

    static Treasure MakeTreasure(Transform tower)
    {
        GameObject go = Make("Treasure", tower, 0, 0.5f, 0);
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<MeshRenderer>();
        Treasure treasure = go.AddComponent<Treasure>();
        treasure.TreasureHealth = 3;
        treasure.DiamondToEarn = 10;
        treasure.DiamondObj = Make("DiamondObj", go.transform, 0, 0.2f, 0);
        treasure.DiamondObj2 = Make("DiamondObj2", go.transform, 0, 0.2f, 0);
        treasure.TrunkDoor = Make("TrunkDoor", go.transform, 0, 0.5f, 0);
        return treasure;
    }

    static void Block(string name, Transform tower, float y)
    {
        GameObject go = Make(name, tower, 0, y, 0);
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<MeshRenderer>().materials = new[] { Blank() };
    }

    static GameObject Bullet(string name)
    {
        GameObject go = Prefab(name);
        go.transform.localScale = Vector3.one * 0.3f;
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>();
        go.AddComponent<BulletScript>();
        return go;
    }

    static Material Blank()
    {
        return new Material(Shader.Find("Standard"));
    }

    static GameObject Prefab(string name)
    {
        return EngineHost.NewPrefab(name);
    }

    static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Make(string name, Transform parent, float x, float y, float z)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }
}
