/// <summary>
/// 游戏内退出弹窗：返回主页或继续
/// </summary>
public class ExitUI2 : ExitUI
{
    /// <summary>
    /// Loads the ExitUI2 view through ExitUI's constructor.
    /// </summary>
    public ExitUI2() : base("ExitUI2")
    {
    }

    protected override void bindButtons()
    {
        // This takes the place of the exit button; btn_continue is still wired by ExitUI.
        mainView.GetChild("btn_home").onClick.Add(btn_homeOnClick);
    }

    /// <summary>
    /// 各游戏侦听"BackMenu"返回主页
    /// </summary>
    void btn_homeOnClick()
    {
        SetActive(false);
        EventManager.GetInstance.DispatchEvent("BackMenu");
    }
}
