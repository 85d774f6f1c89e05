/*
 * Exit pop-up on FairyGUI. The constructor starts loading a view from the MainScene package,
 * uiComplete wires its buttons when it arrives, and SetActive keeps the wanted visibility until
 * then. Subclasses give another view name and override bindButtons, and btn_continue is wired for
 * each.
 */
using FairyGUI;

/// <summary>
/// 主菜单退出弹窗：退出游戏或继续
/// </summary>
public class ExitUI : BaseSprite
{
    private bool isShow;

    public ExitUI() : this("ExitUI")
    {
    }

    protected ExitUI(string view)
    {
        createUIAsync("MainScene", view, this.uiComplete);
    }

    private void uiComplete(object _data)
    {
        bindButtons();
        mainView.GetChild("btn_continue").onClick.Add(btn_continueOnClick);
        // isShow starts false, so the view appears only if SetActive(true) came first.
        mainView.visible = isShow;
    }

    protected virtual void bindButtons()
    {
        mainView.GetChild("btn_exit").onClick.Add(btn_exitOnClick);
    }

    /// <summary>
    /// 界面未加载完时，加载完后按最后一次设置显示
    /// </summary>
    public void SetActive(bool value)
    {
        isShow = value;
        if (mainView != null)
        {
            mainView.visible = value;
        }
    }

    void btn_exitOnClick()
    {
        AndroidManager.ApplicationExit();
    }

    void btn_continueOnClick()
    {
        SetActive(false);
    }
}
