/*
 * Shows a FairyGUI tip that is closed when "ChengGong" is dispatched. closeFGUI disposes the tip
 * and unsubscribes itself. Once the view loads, non-empty text shows a fixed message; empty text
 * opens the "skin" ad instead.
 */
using FairyGUI;
using UnityEngine;


public class TipMusic : BaseSprite
{
    private GameObject stageCamera;
    private string Tip;
    public TipMusic(string text) : base()
    {
        Tip = text;
        
        // The CountDown added here dispatches "ChengGong" one second later, which calls closeFGUI
        // and closes this tip.
        stageCamera = GameObject.Find("Stage Camera");
        // Without a "Stage Camera" no CountDown is added, so the tip stays open until something
        // else dispatches "ChengGong".
        if (stageCamera)
        {
            stageCamera.AddComponent<CountDown>();
            stageCamera.GetComponent<Camera>().depth = 10;
        }
        Debug.Log("ssssssssssssssssssssssssssssssss");
        createUIAsync("MainTip", "Tip", this.uiComplete);
        EventManager.GetInstance.AddEventListener("ChengGong", closeFGUI);
    }

    public void Vanish()
    {

    }

    private void uiComplete(object _data)
    {
        Debug.Log("当前界面加载完成");
        // The passed text is only checked for being non-empty; the field shows a fixed message,
        // not the text itself.
        if (Tip != "")
        {
            mainView.GetChild("n0").asTextField.text = "钻石不足";
            return;
        }
        ADManager.Instance.OpenAd("skin");
    }

    private void closeFGUI(object _data)
    {
        dispose();
        Debug.Log("关闭场景");
        EventManager.GetInstance.RemoveEventListener("ChengGong", closeFGUI);
    }
    
}
