/*
 * Bootstraps the main scene and loads the chosen game scene asynchronously. Awake adds and
 * initializes AndroidManager before Start creates MainSceneSp, which reads from it; Start also
 * sets the 640x1136 design size and listens for LoadScene. loadScene stores the path and starts
 * LoadScene2, which drives the MainSceneSp progress bar and then lets the scene activate.
 */
using FairyGUI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainSceneUI : MonoBehaviour
{
    MainSceneSp ui;
    //控制异步加载关卡
    private AsyncOperation async;
    //加载场景进度条数值
    private float progressValue;
    //场景对象
    private string sceneName;

    private void Awake()
    {
        //初始化sdk调用控件
        this.gameObject.AddComponent<AndroidManager>();
        AndroidManager.Init();
    }

    private void Start()
    {
        //关闭多点触控
        Input.multiTouchEnabled = false;
        GRoot.inst.SetContentScaleFactor(640,1136, UIContentScaler.ScreenMatchMode.MatchWidth);
        //监听异步加载切换场景事件
        EventManager.GetInstance.AddEventListener("LoadScene", loadScene);
        ui = new MainSceneSp();
    }

    private void OnDestroy()
    {
        EventManager.GetInstance.RemoveEventListener("LoadScene", loadScene);
    }

    private void loadScene(object _data)
    {
        sceneName = _data.ToString();
        // The coroutine is started by name, so the method must keep the name LoadScene2.
        this.StartCoroutine("LoadScene2");
    }

    /// <summary>
    /// 异步进行加载场景SceneName的资源
    /// </summary>
    /// <returns>加载对象,协程</returns>
    IEnumerator LoadScene2()
    {
        async = SceneManager.LoadSceneAsync(sceneName);
        //阻止当加载完成自动切换
        async.allowSceneActivation = false;
        // With activation held back, Unity's progress stops at 0.9, and scaling by 1.12 takes 0.9
        // to 1.008, so the branch below fires; a progress of 0.5 shows 56 on the bar.
        while (async.isDone == false)
        {
            //加载进度条1.12f==0.9f,加载源资源0.1
            progressValue = async.progress * 1.12f;
            //加载进度条加载百分之九十，源资源为百分之百
            if (progressValue >= 1)
            {
                //确保场景能被释放
                if (!ui.hasDispose)
                    ui.mainView.GetChild("bar").asProgress.value = progressValue * 100;
                //场景加载完毕源资源释放
                async.allowSceneActivation = true;
                //隐藏游戏ui
                ui.hide();
            }
            else
            {
                //进度条小于90的情况更新ui
                ui.mainView.GetChild("bar").asProgress.value = progressValue * 100;
            }
            yield return null;
        }
    }
}
