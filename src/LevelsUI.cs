/*
 * Level-select screen with a fixed list of 100 items. Each item starts with its number and
 * unlocked look hidden, and the stored "WinTime" decides how many get unlocked. Clicking an
 * unlocked item loads the scene whose build index equals the level number. The return button goes
 * back to the main menu.
 */
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelsUI : MonoBehaviour
{
    private GComponent gComponent;
    private GComponent mainView;
    private GComponent btn_returnHome;
    private GImage img_unLockState;
    private GImage img_lockState;
    private GImage img_lock;
    private GTextField tex_num;
    private GList _list;
    
    
    
    public static LevelsUI _Instance;

    void Awake()
    {
        _Instance = this;


        GRoot.inst.SetContentScaleFactor(640, 1136);
        UIPackage.AddPackage("UI/MainView");

        gComponent = UIPackage.CreateObject("MainView", "LevelsUI").asCom;

        LayerManager.getInst().getLayer("Sprite").AddChild(gComponent);
        gComponent.SetSize(GRoot.inst.width, GRoot.inst.height);
        gComponent.AddRelation(GRoot.inst, RelationType.Size);

        btn_returnHome = gComponent.GetChild("btn_returnHome").asCom;
        btn_returnHome.onClick.Add(btn_returnHomeOnClick);
        
        _list = gComponent.GetChild("list").asList;
        _list.itemRenderer = RenderListItem;
        _list.onClickItem.Add(__clickItem);
        _list.numItems = 100;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }


    /// <summary>
    /// Rebuilds the list so unlocks gained since the last visit appear, then hides the HUD and
    /// marks the game as not started.
    /// </summary>
    public void show()
    {
        _list.itemRenderer = RenderListItem;
        _list.numItems = 100;

        gComponent.visible = true;
        GameUI._Instance.hide();
        ADManager.Instance.OpenAd("banner");
        GameManager._gameManager.GameStarted = false;
        GameManager.isGameUI = false;
    }

    public void hide()
    {
        gComponent.visible = false;
    }

    public void dispose()
    {
        gComponent.Dispose();
    }

    private void __clickItem(EventContext context)
    {
        GComponent button = (GComponent) context.data;
        // A visible lock icon marks a locked item, and clicks on it are ignored.
        if (button.GetChild("img_lock").asImage.visible)
        {
            return;
        }
        GameManager.levelNum = int.Parse(button.GetChild("tex_num").asTextField.text);
        
        
        SceneManager.LoadScene( GameManager.levelNum);
        gComponent.visible = false;
        ADManager.Instance.OpenAd("banner");
        GameManager._gameManager.GameStarted = true;
    }

    public void  RenderListItem(int index,GObject obj)
    {
        // Each call first resets its own item, and only the item at index WinTime - 1 runs the
        // unlock pass over children 0 to WinTime - 1. With WinTime 3, rendering index 2 puts the
        // numbers 1, 2 and 3 on the first three items. img_unLockState and tex_num are overwritten
        // on every call.
        int lockLevel = PlayerPrefs.GetInt("WinTime");
        img_unLockState = obj.asCom.GetChild("img_unLockState").asImage;
        img_unLockState.visible = false;
        tex_num = obj.asCom.GetChild("tex_num").asTextField;
        tex_num.visible = false;
        
       if(  lockLevel == index +1)
       {
           for (int i = 0; i < lockLevel; i++)
           {
               _list.GetChildAt(i).asCom.GetChild("img_lock").asImage.visible = false;
               _list.GetChildAt(i).asCom.GetChild("img_lockState").asImage.visible = false;
               _list.GetChildAt(i).asCom.GetChild("img_unLockState").asImage.visible = true;
               _list.GetChildAt(i).asCom.GetChild("tex_num").visible = true;
               _list.GetChildAt(i).asCom.GetChild("tex_num").asTextField.text = (i+1).ToString();
           }
       }
    }

    public void btn_returnHomeOnClick()
    {
        hide();
        MainUI_FallBall._Instance.show();
    }
}
