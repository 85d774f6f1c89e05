/*
 * Builds the FairyGUI "ReturnHome" button and handles leaving the current game for the main menu
 * scene. Build index 230 is handled separately. There, PayManager's stored size is kept, the
 * button is moved and shrunk, and a click only dispatches "BackMenu". In any other scene, the
 * design size is forced to 800x1600 and a "BackMenu" listener is added once the view loads. That
 * event or a click tears down the game's manager objects and ads, then loads the main menu.
 */
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReturnHome:BaseSprite
{
    public ReturnHome()
        : base()
    {
        Input.multiTouchEnabled = true;
        Debug.Log(PayManager.heng+"1111111111111111111111111111"+ PayManager.shu);
        if (SceneManager.GetActiveScene().buildIndex != 230)
        {
            PayManager.heng = 800;
            PayManager.shu = 1600;
        }
        // Scales the UI so the screen height matches shu, with heng by shu as the design size.
        GRoot.inst.SetContentScaleFactor(PayManager.heng, PayManager.shu, UIContentScaler.ScreenMatchMode.MatchHeight);//调用api
        createUIAsync("MainScene", "ReturnHome", this.uiComplete);
    }

    private void uiComplete(object _data)
    {
       
        if (SceneManager.GetActiveScene().buildIndex != 230)
        {
            EventManager.GetInstance.AddEventListener("BackMenu", BackMenu);
        }
       

        GButton btn = this.mainView.GetChild("n0") as GButton;
        
        if (SceneManager.GetActiveScene().buildIndex == 230)
        {
            Debug.Log("一球入洞游戏");
            btn.SetXY(37.9f, 59);          
            btn.scale = new Vector2(0.7f, 0.7f);
        }
        
      
        btn.onClick.Add(ReturnHomeClick);
    }
    private void BackMenu(object data)
    {
        if (SceneManager.GetActiveScene().buildIndex != 230)
        {
            // The listener removes itself before exiting, so a repeated "BackMenu" cannot run the
            // teardown twice.
            EventManager.GetInstance.RemoveEventListener("BackMenu", BackMenu);
            ReturnHomeClick();
        }
    }
        private void ReturnHomeClick()
    {


        if (SceneManager.GetActiveScene().buildIndex == 230)
        {
            // This object registers no BackMenu listener in scene 230, so the event only reaches
            // other listeners and this object is not disposed.
            EventManager.GetInstance.DispatchEvent("BackMenu");
            return;
        }

        Debug.Log("点击到了钢琴方块返回主页");
       
        // Order here: dispose this UI, announce "OnBackMenu", then destroy the manager objects
        // found by name before the scene change.
        dispose();
        EventManager.GetInstance.DispatchEvent("OnBackMenu");
        ADManager.Dispose();
        Debug.Log("删除不用的物体");
        Destroy(GameObject.Find("ScenesManager"));
        Destroy(GameObject.Find("ProfileHelper"));
        Destroy(GameObject.Find("HighScoreManager"));
        Debug.Log("删除不用的物体成功");
        AndroidManager.FinishLevel("gqfk", "");
        ADManager.Instance.CloseAd("banner");
        Destroy(GameObject.Find("ADManager"));
        // LoadScene switches scenes only at the end of the frame, so the ad calls below still run
        // before the new scene starts.
        SceneManager.LoadScene("Game/MainScene/MainScene");
        ADManager.Instance.OpenAd("game_out");
        Debug.Log("退出场景成功");
        ADManager.Instance.OpenAd("game_out");


    }

    void loadMenu(object param)
    {
        Debug.Log("sssssssssssssssss111111111111111111111111111111");
        ADManager.Instance.CloseAd("banner");
        SceneManager.LoadScene("Game/MainScene/MainScene");
    }
   


}
