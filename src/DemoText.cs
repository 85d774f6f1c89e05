/*
 * Builds a FairyGUI screen with one button. A click disposes the screen, then opens the SettingUI
 * scene and then the MainGame scene with "replay". The view loads asynchronously, so the button
 * and the "TuiChu" listener are only wired in uiComplete. When "TuiChu" fires, it disposes the
 * screen and the listener removes itself.
 */
using Caltevia;
using FairyGUI;
using UnityEngine;

public class DemoText : BaseSprite
{
    
    
	public DemoText() : base()
	{
        createUIAsync("MainG", "Main", this.uiComplete);			
	}
    private void closeFGUI(object _data)
    {
        Debug.Log("guanbi");
        this.dispose();
        EventManager.GetInstance.RemoveEventListener("TuiChu",closeFGUI);
    }

    

    private void startClick()
    {
        Debug.Log("点击到了按钮");
        Debug.Log("点击暂停按钮");
        dispose();
        Caltevia.TileMaster.SceneManager.Instance.OpenScene(ProjectConstants.Scenes.SettingUI);
        Caltevia.TileMaster.SceneManager.Instance.OpenScene(ProjectConstants.Scenes.MainGame, "replay", false);
        Debug.Log("重新加载游戏场景");
    }
    private void uiComplete(object _data)
    {
        Debug.Log("当前界面加载完成");
        GButton btn = this.mainView.GetChild("n2") as GButton;
        btn.y = 1268;
        btn.onClick.Add(this.startClick);
        EventManager.GetInstance.AddEventListener("TuiChu", closeFGUI);
    }

    void OnDestroy()
    {
        Debug.Log("sssssssssssssssssssssssssss");
    }

}
