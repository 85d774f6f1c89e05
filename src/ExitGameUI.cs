/*
 * Builds a two-button exit prompt from the FairyGUI MainView package and pauses or resumes the
 * game through GameManager's GameStarted flag. show makes the prompt visible and clears the flag.
 * The continue button sets the flag again and hides the prompt, while the exit button asks
 * AndroidManager to quit. _Instance gives other scripts access to the prompt created in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FairyGUI;
public class ExitGameUI : MonoBehaviour
{
    GComponent mainCom;
    GComponent btn_exit;
    GComponent btn_continue;
    public static ExitGameUI _Instance;

    void Awake()
    {
        _Instance = this;
        // Content is laid out for a 640x1136 design size.
        GRoot.inst.SetContentScaleFactor(640, 1136);
        UIPackage.AddPackage("UI/MainView");
        mainCom = UIPackage.CreateObject("MainView", "ExitGameUI").asCom;
        LayerManager.getInst().getLayer("Sprite").AddChild(mainCom);

        mainCom.SetSize(GRoot.inst.width, GRoot.inst.height);
        // The size relation keeps the panel matched to the root when the screen size changes.
        mainCom.AddRelation(GRoot.inst, RelationType.Size);

        //退出鍵
        btn_exit = mainCom.GetChild("btn_exit").asCom;
        btn_exit.onClick.Add(btn_exitOnClick);

        //继续鍵
        btn_continue = mainCom.GetChild("btn_continue").asCom;
        btn_continue.onClick.Add(btn_continueOnClick);
    }
    /// <summary>
    /// 退出游戏回调
    /// </summary>
    void btn_exitOnClick()
    {
        AndroidManager.ApplicationExit();
        AndroidManager.FinishLevel("qqdl", "");

        Debug.Log("btn_exitOnClick");
    }
    /// <summary>
    /// 继续游戏回调
    /// </summary>
    void btn_continueOnClick()
    {
        Debug.Log("btn_continueOnClick");
        GameManager._gameManager.GameStarted = true;
        hide();
    }
    public void show()
    {
        mainCom.visible = true;
        GameManager._gameManager.GameStarted = false;
    }
    public void hide()
    {
        mainCom.visible = false;
    }
    public void dispose()
    {
        mainCom.Dispose();
    }
    /// <summary>
    /// Resumes the game after a delay of 0.3 seconds of scaled time, so a pause of Time.timeScale
    /// also delays it. It only takes effect when started with StartCoroutine.
    /// </summary>
    public IEnumerator GameStartedTrue()
    {
        yield return new WaitForSeconds(0.3f);
        GameManager._gameManager.GameStarted = true;
    }
}
