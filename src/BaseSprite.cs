/*
 * Base for FairyGUI screens. createUIAsync loads a package from "UI/", builds one component
 * asynchronously, places it on the "Sprite" layer at the root's size, then passes it to callback.
 * mainView stays null until that callback runs, so dispose and any other use of it must wait.
 */
using FairyGUI;
using UnityEngine;

/// <summary>
/// FairyGUI界面基类：异步创建界面，铺满"Sprite"层
/// </summary>
public class BaseSprite : MonoBehaviour
{
    public GComponent mainView;
    public bool hasDispose = false;

    /// <summary>
    /// 异步创建package包里的component界面，创建完毕后调用callback
    /// </summary>
    public void createUIAsync(string package, string component, Event_CallBack callback)
    {
        UIPackage.AddPackage("UI/" + package);
        UIPackage.CreateObjectAsync(package, component, (GObject result) =>
        {
            mainView = result.asCom;
            LayerManager.getInst().getLayer("Sprite").AddChild(mainView);
            mainView.SetSize(GRoot.inst.width, GRoot.inst.height);
            // The size relation keeps the view matching the root when the screen changes size.
            mainView.AddRelation(GRoot.inst, RelationType.Size);
            callback(mainView);
        });
    }

    public void dispose()
    {
        mainView.Dispose();
        hasDispose = true;
    }

    /// <summary>
    /// seconds秒后调用一次callback
    /// </summary>
    public void doOnce(float seconds, TimerCallback callback)
    {
        Timers.inst.Add(seconds, 1, callback);
    }
}
