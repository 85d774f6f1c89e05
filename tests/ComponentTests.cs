/*
 * Drives single gameplay and UI components through the Harness frame loop and checks what they do
 * to transforms, materials, meshes, files and scenes. Most tests build a GameObject inactive with
 * Off, add the component, set its fields, then activate it so its start-up code sees those fields,
 * and advance time with Frames or Seconds before asserting. Set writes private fields by
 * reflection where a component exposes none. Screen size, key presses, GUI labels and logged
 * exceptions go through EngineHost.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using FairyGUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : Harness
{
    /// <summary>
    /// Unity defers Awake and OnEnable of components added to an inactive object until it is
    /// activated, so callers can fill in fields first.
    /// </summary>
    static GameObject Off(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// SetParent keeps world position, so the child's local position depends on where the parent
    /// already is.
    /// </summary>
    static GameObject Child(string name, GameObject parent, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// Only fields declared on the runtime type itself are found; a misspelt name gives a null
    /// FieldInfo and the call throws NullReferenceException, failing the test.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Each axis is compared after rounding to three decimal places, which absorbs float error from
    /// rotations and tweens.
    /// </summary>
    static void Near(Vector3 want, Vector3 got)
    {
        Assert.Equal(want.x, got.x, 3);
        Assert.Equal(want.y, got.y, 3);
        Assert.Equal(want.z, got.z, 3);
    }

    /// <summary>
    /// The shader name is the label the tests read back to tell which material a renderer ended up
    /// with.
    /// </summary>
    static Material Mat(string shader) => new Material(Shader.Find(shader));

    [Fact]
    public void ApplyMaterialAlternatesTurnsAndScalesAllButTheFirstChild()
    {
        GameObject rings = Off("Rings");
        var renderers = new MeshRenderer[4];
        for (int i = 0; i < 4; i++) renderers[i] = Child("Ring" + i, rings).AddComponent<MeshRenderer>();
        // Ring0 gets its own material so the check can show the first child is left alone.
        renderers[0].material = Mat("Own");
        ApplyMaterial apply = rings.AddComponent<ApplyMaterial>();
        apply.Mats = new[] { Mat("A"), Mat("B") };
        apply.Isrot = true;
        apply.scale = true;
        apply.r = new Vector3(0, 10, 0);
        rings.SetActive(true);
        Frames();
        // After the first child, materials alternate starting with Mats[1]: index 1 gets B, 2 gets
        // A, 3 gets B.
        Assert.Equal(new[] { "Own", "B", "A", "B" }, renderers.Select(r => r.material.shader.name));
        // Rounded y angles with r of (0,10,0): the first child stays at 0, the others end at 20,
        // 40 and 80.
        Assert.Equal(new[] { 0, 20, 40, 80 }, renderers.Select(r => (int)Math.Round(r.transform.localEulerAngles.y)));
        Near(Vector3.one, renderers[0].transform.localScale);
        foreach (MeshRenderer r in renderers.Skip(1))
        {
            // x and z scale are only bounded to 0.5..1.3, so any value in that range passes; y
            // must stay exactly 1.
            Assert.InRange(r.transform.localScale.x, 0.5f, 1.3f);
            Assert.Equal(1f, r.transform.localScale.y);
            Assert.InRange(r.transform.localScale.z, 0.5f, 1.3f);
        }
    }

    [Theory]
    [InlineData(768, 1024, 75f)]
    [InlineData(640, 1136, 100f)]
    public void AutoPosYByScreenRatioLowersOnlyOnWiderScreens(int width, int height, float y)
    {
        // 768x1024 is the wider shape; it moves y from 100 to 75, while 640x1136 leaves 100, and x
        // and z stay put in both.
        EngineHost.SetScreenSize(width, height);
        GameObject go = Off("Title");
        go.transform.localPosition = new Vector3(3, 100, 0);
        go.AddComponent<AutoPosYByScreenRatio>();
        go.SetActive(true);
        Near(new Vector3(3, y, 0), go.transform.localPosition);
    }

    [Theory]
    [InlineData(768, 1024, false, 2f, 0.75f)]
    [InlineData(768, 1024, true, 0.75f, 0.75f)]
    [InlineData(640, 1136, true, 2f, 3f)]
    public void AutoScaleYByScreenSetsTheScaleOnWiderScreens(int width, int height, bool forceX, float x, float y)
    {
        // Starting from (2,3,1): on 768x1024 y becomes 0.75 and x keeps 2 unless forceX also sets
        // it to 0.75; on 640x1136 the scale is unchanged; z stays 1.
        EngineHost.SetScreenSize(width, height);
        GameObject go = Off("Background");
        go.transform.localScale = new Vector3(2, 3, 1);
        go.AddComponent<AutoScaleYByScreen>().forceX = forceX;
        go.SetActive(true);
        Near(new Vector3(x, y, 1), go.transform.localScale);
    }

    [Fact]
    public void AutoScrollScrollsItsSpeedEachSecond()
    {
        GameObject view = new GameObject("ScrollView");
        GameObject item = Child("Item", view);
        GameObject go = Off("AutoScroll");
        // The scroll view is active from the start; only the AutoScroll object waits so its
        // scrollView is set before it starts.
        go.AddComponent<AutoScroll>().scrollView = view.AddComponent<UIScrollView>();
        go.SetActive(true);
        Seconds(10);
        // Ten seconds moving the child by 0.5 means a drift of 0.05 units per second in y.
        Assert.Equal(0.5f, item.transform.localPosition.y, 4);
    }

    [Fact]
    public void ControllPumpShowsAndHidesThePump()
    {
        GameObject pump = Off("Pump");
        TweenPosition tween = pump.AddComponent<TweenPosition>();
        // From the default start at the origin, ShowPump must reach this target within a second
        // and HidePump return to zero within another.
        tween.to = new Vector3(0, 100, 0);
        ControllPump control = pump.AddComponent<ControllPump>();
        control.tweenPos = tween;
        pump.SetActive(true);
        control.ShowPump();
        Seconds(1);
        Near(new Vector3(0, 100, 0), pump.transform.localPosition);
        control.HidePump();
        Seconds(1);
        Near(Vector3.zero, pump.transform.localPosition);
    }

    [Fact]
    public void DoOnMainThreadRunsOtherThreadsTasksInItsUpdate()
    {
        GameObject go = Off("MainThread");
        go.AddComponent<DoOnMainThread>();
        go.SetActive(true);
        // This first Frames lets the component come up so DoOnMainThread.Instance is set before
        // the worker uses it.
        Frames();
        var ran = new List<string>();
        int main = Environment.CurrentManagedThreadId;
        var worker = new Thread(() => DoOnMainThread.Instance.QueueOnMainThread(() =>
        {
            ran.Add(Environment.CurrentManagedThreadId == main ? "main" : "other");
            DoOnMainThread.Instance.QueueOnMainThread(() => ran.Add("queued by the task"));
        }));
        worker.Start();
        // Joining makes sure the task is queued; the empty list then shows queuing alone runs
        // nothing.
        worker.Join();
        Assert.Empty(ran);
        Frames();
        // One Frames call runs the task on the test's own thread and also the task it queued while
        // running.
        Assert.Equal(new[] { "main", "queued by the task" }, ran);
    }

    [Fact]
    public void FPSToolShowsTheFrameRateOnceAcrossScenes()
    {
        GameObject first = Off("FPS");
        first.AddComponent<FPSTool>();
        first.SetActive(true);
        Frames();
        // The first FPSTool has to outlive this scene change for the later checks.
        SceneManager.LoadScene(Scenes.Others[0]);
        Frames();
        GameObject second = Off("FPS");
        second.AddComponent<FPSTool>();
        second.SetActive(true);
        // Two seconds give the tool time to report; the copy made in the new scene must be
        // destroyed, leaving a single label of the rate, space-padded with two decimals.
        Seconds(2);
        Assert.True(first != null);
        Assert.True(second == null);
        Assert.Equal(new[] { " 60.00" }, EngineHost.GUILabels);
    }

    /// <summary>
    /// Each stream lists the vertices per triangle index as x,y then red. Without isMid, direction
    /// 0 colours the top edge (y=10) red and direction 1 the right edge (x=10). With isMid the quad
    /// is cut into four triangles meeting new vertices at x=5, which get the red while the original
    /// corners keep black.
    /// </summary>
    [Theory]
    [InlineData(true, 0, "0,0 0|0,10 0|5,10 255|0,0 0|5,10 255|5,0 255|5,10 255|10,10 0|10,0 0|5,10 255|10,0 0|5,0 255")]
    [InlineData(false, 0, "0,0 0|0,10 255|10,10 255|10,10 255|10,0 0|0,0 0")]
    [InlineData(false, 1, "0,0 0|0,10 0|10,10 255|10,10 255|10,0 255|0,0 0")]
    public void GradientIamgeColoursTheQuad(bool isMid, int direction, string stream)
    {
        GameObject go = Off("Image");
        go.AddComponent<Image>();
        GradientIamge effect = go.AddComponent<GradientIamge>();
        Set(effect, "isMid", isMid);
        // Direction is a private nested enum, so the value is built from the int by reflection.
        Set(effect, "mDirection", Enum.ToObject(typeof(GradientIamge).GetNestedType("Direction", BindingFlags.NonPublic), direction));
        // Red against black vertices makes the red channel 255 wherever the effect's colour lands
        // and 0 where the original colour stays.
        Set(effect, "color", new Color(1, 0, 0));
        go.SetActive(true);
        var vh = new VertexHelper();
        var quad = new[] { new Vector3(0, 0, 0), new Vector3(0, 10, 0), new Vector3(10, 10, 0), new Vector3(10, 0, 0) }
            .Select(p => new UIVertex { position = p, color = new Color32(0, 0, 0, 255) }).ToList();
        // Triangles 0-1-2 and 2-3-0 cover the 10x10 square.
        vh.AddUIVertexStream(quad, new List<int> { 0, 1, 2, 2, 3, 0 });
        effect.ModifyMesh(vh);
        var got = new List<UIVertex>();
        vh.GetUIVertexStream(got);
        Assert.Equal(stream, string.Join("|", got.Select(v => v.position.x + "," + v.position.y + " " + v.color.r)));
    }

    [Fact]
    public void LoadingImagesBarShowsItsShareOfImages()
    {
        GameObject bar = Off("LoadingBar");
        var images = new List<UISprite>();
        for (int i = 0; i < 10; i++) images.Add(Child("Image" + i, bar).AddComponent<UISprite>());
        LoadingImagesBar loading = bar.AddComponent<LoadingImagesBar>();
        Set(loading, "listImages", images);
        bar.SetActive(true);
        Frames();
        Func<int> shown = () => images.Count(s => s.gameObject.activeInHierarchy);
        Assert.Equal(0, shown());
        // 0.35 of ten images shows three, so the count is cut down rather than rounded; 2 and -1
        // are held to all ten and none.
        loading.SetProgress(0.35f);
        Assert.Equal(3, shown());
        loading.SetProgress(2f);
        Assert.Equal(10, shown());
        loading.SetProgress(-1f);
        Assert.Equal(0, shown());
    }

    [Fact]
    public void MainMenuOpensTheLevelsAndLoadsTheChosenOne()
    {
        // Made first so its OnEnable makes it EventSystem.current, which the end of the test
        // selects through.
        new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject canvas = Off("Canvas");
        GameObject levels = Child("Levels", canvas);
        for (int i = 0; i < 3; i++)
        {
            GameObject button = Child("Button", levels);
            button.AddComponent<Button>().interactable = false;
            Child("Text", button).AddComponent<Text>();
            // Each button has its Text at child 0 and its Lock at child 1, the order the checks
            // below index.
            Child("Lock", button);
        }
        MainMenu menu = canvas.AddComponent<MainMenu>();
        menu.Menu = (RectTransform)Child("Menu", canvas, typeof(RectTransform)).transform;
        menu.LevelSelection = (RectTransform)Child("LevelSelection", canvas, typeof(RectTransform)).transform;
        menu.LevelParent = levels;
        // Menu starts hidden so the check after Frames shows the component turns it on.
        menu.Menu.gameObject.SetActive(false);
        canvas.SetActive(true);
        Frames();
        Assert.True(menu.Menu.gameObject.activeInHierarchy);
        Assert.False(menu.LevelSelection.gameObject.activeInHierarchy);
        for (int i = 0; i < 3; i++)
        {
            Transform button = levels.transform.GetChild(i);
            Assert.Equal("Level" + (i + 1), button.name);
            Assert.Equal("" + (i + 1), button.GetChild(0).GetComponent<Text>().text);
            Assert.False(button.GetChild(1).gameObject.activeInHierarchy);
            Assert.True(button.GetComponent<Button>().interactable);
        }
        menu.PlayButton();
        Assert.True(menu.LevelSelection.gameObject.activeInHierarchy);
        Assert.False(menu.Menu.gameObject.activeInHierarchy);
        menu.BackButton();
        Assert.False(menu.LevelSelection.gameObject.activeInHierarchy);
        Assert.True(menu.Menu.gameObject.activeInHierarchy);
        // Selecting the second button, which start-up renamed Level2, must lead LevelPlay to scene
        // build index 2.
        EventSystem.current.SetSelectedGameObject(levels.transform.GetChild(1).gameObject);
        menu.LevelPlay();
        Frames();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TakeScreenShotSavesNumberedPicturesOnItsKey()
    {
        // The working directory is moved to a temp folder so the screenshots land there, and it is
        // restored and the folder deleted in finally even if an assertion fails.
        string folder = Directory.CreateTempSubdirectory().FullName, before = Directory.GetCurrentDirectory();
        try
        {
            Directory.SetCurrentDirectory(folder);
            GameObject go = Off("ScreenShot");
            go.AddComponent<takeScreenShot>();
            go.SetActive(true);
            // G, Escape, G: Escape saves nothing, so two files numbered 0 and 1 appear and the
            // number pref ends at 2.
            foreach (KeyCode key in new[] { KeyCode.G, KeyCode.Escape, KeyCode.G })
            {
                EngineHost.PressKey(key);
                Frames();
            }
            string name = Application.productName + "_ScreenShot-640X1136-";
            Assert.Equal(new[] { name + "0.png", name + "1.png" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Equal(2, PlayerPrefs.GetInt("number"));
        }
        finally
        {
            Directory.SetCurrentDirectory(before);
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void TrignometricRotationSwingsAboutTheStartAngle()
    {
        GameObject go = Off("Swing");
        go.transform.localEulerAngles = new Vector3(0, 30, 0);
        TrignometricRotation swing = go.AddComponent<TrignometricRotation>();
        swing.AngleLimit = new Vector3(0, 0, 20);
        swing.RotationFrequency = new Vector3(0, 0, 2);
        go.SetActive(true);
        Frames(30);
        // With frequency 2, z = 20·sin(1) is the swing after half a second, which is 30 frames at
        // the 60 frames per second the FPS test reads; y keeps its start of 30.
        Near(new Vector3(0, 30, 20 * Mathf.Sin(1f)), go.transform.localEulerAngles);
    }

    [Fact]
    public void TreasureEffectGrowsRisesFadesAndGoes()
    {
        GameObject box = EngineHost.NewPrefab("RedYelloBox");
        GameObject mesh = EngineHost.NewPrefab("Mesh");
        // The component's reference to the mesh child points inside the prefab, so Instantiate
        // remaps it to the clone's own child.
        mesh.transform.SetParent(box.transform);
        mesh.AddComponent<MeshRenderer>().material = Mat("Standard");
        box.AddComponent<TreasureEffect>().meshesh = new[] { mesh };
        GameObject effect = UnityEngine.Object.Instantiate(box, new Vector3(0, 1, 6), box.transform.rotation);
        Frames(30);
        // After 30 frames the clone is at double size, has risen from y 1 to 4, and its material
        // is fully transparent; one frame later it is destroyed.
        Near(new Vector3(2, 2, 2), effect.transform.localScale);
        Near(new Vector3(0, 4, 6), effect.transform.localPosition);
        Assert.Equal(0f, effect.transform.GetChild(0).GetComponent<MeshRenderer>().material.color.a);
        Frames();
        Assert.True(effect == null);
    }

    [Fact]
    public void StopDestroyLeavesTheRingGrowsAndGoes()
    {
        GameObject ring = new GameObject("Ring");
        ring.transform.position = new Vector3(0, 0, 6);
        GameObject stop = Child("Stop", ring);
        stop.transform.localPosition = new Vector3(0, 1, -1.5f);
        stop.AddComponent<StopDestroy>();
        // The parent is active, so StopDestroy's start-up code runs inside AddComponent: Stop is
        // already unparented, keeping world position, ring (0,0,6) plus local (0,1,-1.5) giving
        // (0,1,4.5).
        Assert.Equal(0, ring.transform.childCount);
        Near(new Vector3(0, 1, 4.5f), stop.transform.position);
        Frames(6);
        // Six frames grow it to 1.5 times; the next frame removes it.
        Near(Vector3.one * 1.5f, stop.transform.localScale);
        Frames();
        Assert.True(stop == null);
    }

    [Fact]
    public void ObstacleDestroyLeavesTheTowerFadesAndGoes()
    {
        GameObject manager = Off("GameManager");
        // The GameManager must be up with its TochangeShader before the obstacle is added, since
        // the shader swap is checked right after AddComponent.
        manager.AddComponent<GameManager>().TochangeShader = Shader.Find("Transparent");
        manager.SetActive(true);
        GameObject tower = new GameObject("Tower");
        GameObject block = Child("Obstacle", tower);
        Child("Base", tower);
        block.AddComponent<BoxCollider>().isTrigger = true;
        block.AddComponent<MeshRenderer>().materials = new[] { Mat("Standard"), Mat("Standard") };
        block.AddComponent<ObstacleDestroy>();
        // Like StopDestroy, the obstacle leaves its tower at once; every material already uses the
        // Transparent shader.
        Assert.Equal(1, tower.transform.childCount);
        Assert.All(block.GetComponent<MeshRenderer>().materials, m => Assert.Equal("Transparent", m.shader.name));
        Frames();
        // The trigger collider is off after one frame; 29 more bring scale 2 and zero alpha, and
        // the next frame destroys the block.
        Assert.False(block.GetComponent<Collider>().enabled);
        Frames(29);
        Near(Vector3.one * 2, block.transform.localScale);
        Assert.All(block.GetComponent<MeshRenderer>().materials, m => Assert.Equal(0f, m.color.a));
        Frames();
        Assert.True(block == null);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TestingRigidbodyCSTurnsSphere1ThenMovesItOverAndOver()
    {
        // Created first so Sphere1 is there when the component starts.
        GameObject ball = new GameObject("Sphere1");
        GameObject go = Off("Test");
        go.AddComponent<TestingRigidbodyCS>();
        go.SetActive(true);
        Seconds(1);
        // (z + 360) % 360 maps -90 to 270; after one second the ball is turned but not yet moved.
        Assert.Equal(270f, (ball.transform.localEulerAngles.z + 360) % 360, 2);
        Near(Vector3.zero, ball.transform.position);
        Seconds(0.5f);
        Near(new Vector3(1, 0, 3.5f), ball.transform.position);
        // Half a second later it is at (1,0,3.5), and a full second after that at the same spot
        // again, so the move repeats.
        Seconds(1);
        Near(new Vector3(1, 0, 3.5f), ball.transform.position);
    }

    [Fact]
    public void PlayGameRaisesTheStageCameraWhenThereIsOne()
    {
        GameObject early = Off("PlayGame");
        early.AddComponent<PlayGame>();
        early.SetActive(true);
        // Without FairyGUI's stage nothing named Stage Camera exists, and PlayGame must not throw.
        Frames();
        Assert.Empty(EngineHost.Exceptions);
        Assert.Null(GameObject.Find("Stage Camera"));
        // Reading GRoot.inst sets up FairyGUI's stage, whose camera the second PlayGame then
        // raises to depth 10.
        _ = GRoot.inst;
        GameObject go = Off("PlayGame");
        go.AddComponent<PlayGame>();
        go.SetActive(true);
        Frames();
        Assert.Equal(10f, GameObject.Find("Stage Camera").GetComponent<Camera>().depth);
    }
}
