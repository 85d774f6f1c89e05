/*
 * Shows a reward popup with one of four outcomes and grants it on the spot: a super-bullet charge,
 * a slowdown charge, bonus diamonds, or a random player cube. The c1 controller picks which page
 * and loader display the reward. Tapping the background closes the popup. If
 * GameManager.freeCardUIran is below 4, it also opens the win screen and sets freeCardUIran to 10,
 * so a later close skips that step.
 */
using System.Collections;
using System.Collections.Generic;
using DW;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GetGiftUI : MonoBehaviour
{
    private GComponent mainCom;

    private GComponent btn_again;

    private GComponent btn_home;

    private GComponent getgiftBG;

    private Controller controller;

    public static GetGiftUI _Instance;

    void Awake()
    {
        _Instance = this;


        GRoot.inst.SetContentScaleFactor(640, 1136);
        UIPackage.AddPackage("UI/MainView");

        mainCom = UIPackage.CreateObject("MainView", "GetGiftUI").asCom;

        LayerManager.getInst().getLayer("Sprite").AddChild(mainCom);
        mainCom.SetSize(GRoot.inst.width, GRoot.inst.height);
        mainCom.AddRelation(GRoot.inst, RelationType.Size);

        controller = mainCom.GetController("c1");


        getgiftBG = mainCom.GetChild("GetGiftBG").asCom;
        getgiftBG.onClick.Add(closeGetgift);
    }

    /// <summary>
    /// This is a coroutine, so it only hides the popup when started through StartCoroutine.
    /// </summary>
    public IEnumerator delayHide(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        hide();
    }

    /// <summary>
    /// 10 means "no choice given" and is replaced with a random outcome; GetRandomInt(0,3) covers
    /// all four cases, as it includes both ends.
    /// </summary>
    public void show(int indexs = 10)
    {
        mainCom.visible = true;


        if (indexs == 10)
        {
            indexs = MathUtil.GetRandomInt(0,3);
        }

        showRanGift(indexs);
    }

    public void hide()
    {
        mainCom.visible = false;
    }

    public void dispose()
    {
        mainCom.Dispose();
    }


    public void closeGetgift()
    {
        hide();

        if (GameManager.freeCardUIran < 4)
        {
            WinUI._Instance.show();
            GameManager.freeCardUIran = 10;
        }
    }

    public void showRanGift(int indexs)
    {
        // Outcomes 0 and 1 share page 0 and loader img1; an index outside 0 to 3 shows the popup
        // without granting anything.
        if (indexs == 0)
        {
            controller.selectedIndex = 0;
            (mainCom.GetChild("img1") as GLoader).url =
                UIPackage.GetItemURL("MainView", "tb_kapai2");
             GameUI._Instance.cdFull();
        }


        if (indexs == 1)
        {
            controller.selectedIndex = 0;
            (mainCom.GetChild("img1") as GLoader).url =
                UIPackage.GetItemURL("MainView", "tb_kapai1");
          
             GameUI._Instance.coolDownCdfull();
           
        }

        if (indexs == 2)
        {
            controller.selectedIndex = 1;
            (mainCom.GetChild("img2") as GLoader).url =
                UIPackage.GetItemURL("MainView", "tb_dzs");
            // The diamond reward is winTotaldiamondNum times diamondWatchVDNum, shown on the popup
            // and added to the stored total; for example, 20 × 3 adds 60.
            mainCom.GetChild("tex_diamondNum").asTextField.text = (GameManager.winTotaldiamondNum * GameManager.diamondWatchVDNum).ToString();
            PlayerPrefs.SetInt("diamondNum",
                PlayerPrefs.GetInt("diamondNum") + GameManager.winTotaldiamondNum * GameManager.diamondWatchVDNum);
            GameUI._Instance.showDiamondNum();
        }

        if (indexs == 3)
        {
            controller.selectedIndex = 2;
            // Picks cube 1 to 3; if the roll equals itemClick minus 1, it is replaced by
            // (itemClick + 1) % 4. For example, itemClick 3 with a roll of 2 gives 0, and
            // itemClick 2 with a roll of 1 gives 3. The result becomes the new itemClick and is
            // applied through chooseplayerCube.
            int random = MathUtil.GetRandomInt(1, 3);
            // Compared against the previous pick before storing.
            if (GameManager.itemClick  - 1 == random)
            {
                random = (GameManager.itemClick +1)%4;
            }
            (mainCom.GetChild("img3") as GLoader).url = UIPackage.GetItemURL("MainView", "tb_" + random);
            GameManager.itemClick = random;
            
            GameManager.isChoosed = true;
            PlayerController._instance.chooseplayerCube();
        }
    }
}
