/*
 * Shows a frame-rate counter at the top-left of the screen, averaged over windows of
 * updateInterval seconds, and keeps one counter alive across scene loads.
 */
using UnityEngine;

public class FPSTool : MonoBehaviour
{
    //两次更新时间间隔
    public float updateInterval = 0.5f;
    //上次更新时间
    private double lastInterval;
    //frame表示两个更新点的桢帧数和，fps表示显示数据
    private int frames;
    private float fps;
    //添加调试面板类变量，确保当前游戏场景只存在一个FPS实例
    public static bool isExist = false;

    // Use this for initialization
    void Start()
    {
        // The first counter survives scene loads, and a later one destroys its own GameObject.
        if (!isExist)
        {
            DontDestroyOnLoad(gameObject);
            isExist = true;
        }
        else
        {
            Destroy(gameObject);
        }
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    private void OnGUI()
    {
        //设置调试面板样式和显示内容
        GUIStyle style = new GUIStyle();
        // Draws red text at size 50 with two decimals, redrawn on each GUI event from the last
        // computed value.
        style.fontSize = 50;
        style.normal.textColor = new Color(1, 0, 0);
        GUILayout.Label(" " + fps.ToString("f2"), style);
    }

    // Update is called once per frame
    void Update()
    {
        ++frames;
        //及时更新两个管理点时间
        float timeNow = Time.realtimeSinceStartup;
        // The timing uses real time, so Time.timeScale does not affect the reading. Example: 31
        // frames counted over 0.52 seconds gives about 59.6.
        if (timeNow > lastInterval + updateInterval)
        {
            //计算当前平均帧率
            fps = (float)(frames / (timeNow - lastInterval));
            //当前一段发帧数和时间归零,为下段累计做准备
            frames = 0;
            lastInterval = timeNow;
        }
    }
}
