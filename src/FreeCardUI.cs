/*
 * Runs the free-card screen that Treasure may open after a win. show plays transition t0, and n4,
 * n5, n6 and n7 get click handlers only when it ends; each handler starts the dj_mfzs video ad.
 * Giving up hides this screen and opens WinUI instead.
 */
using UnityEngine;
using System.Collections;
using FairyGUI;
public class FreeCardUI : MonoBehaviour
{
    GComponent mainCom;
    GComponent btn_again;
    GComponent btn_home;
    GComponent n4;
    GComponent n5;
    GComponent n6;
    GComponent n7;
    GComponent btn_giveUp;
    Transition trans;
    public static FreeCardUI _Instance;
    void Awake()
    {
        _Instance = this;
        GRoot.inst.SetContentScaleFactor(640, 1136);
        UIPackage.AddPackage("UI/MainView");
        mainCom = UIPackage.CreateObject("MainView", "FreeCardUI").asCom;
        LayerManager.getInst().getLayer("Sprite").AddChild(mainCom);

        mainCom.SetSize(GRoot.inst.width, GRoot.inst.height);
        mainCom.AddRelation(GRoot.inst, RelationType.Size);

        n4 = mainCom.GetChild("n4").asCom;
        n5 = mainCom.GetChild("n5").asCom;
        n6 = mainCom.GetChild("n6").asCom;
        n7 = mainCom.GetChild("n7").asCom;
        btn_giveUp = mainCom.GetChild("btn_giveUp").asCom;
        btn_giveUp.onClick.Add(btn_giveUpOncilck);
        trans = mainCom.GetTransition("t0");

    }
    public void show()
    {
        Debug.Log("kkkFreeCardsho11111111111");
        mainCom.visible = true;
        Debug.Log("kkkFreeCardsho2222");
        playTran();
    }
    public void hide()
    {
        mainCom.visible = false;
    }
    public void dispose()
    {
        mainCom.Dispose();
    }

    public void btn_giveUpOncilck()
    {
        hide();
        WinUI._Instance.show();
        // Treasure stores a roll of 0 to 3 in freeCardUIran when it opens this screen, so 10 lies
        // outside those values.
        GameManager.freeCardUIran = 10;
    }

    public void playTran()
    {
        // playEnd runs when the transition completes. Within this file, that is the only caller of
        // cardOnListenr, so the four elements cannot be clicked while t0 plays.
        trans.Play(playEnd);

    }
    public void playEnd()
    {
        cardOnListenr();
    }
    public void cardOnListenr()
    {
        n4.onClick.Add(showGift);
        n5.onClick.Add(showGift);
        n6.onClick.Add(showGift);
        n7.onClick.Add(showGift);
    }

    public void showGift()
    {
        // Any of the four clicks leads here; the background music is stopped and CDTYPE 20 is
        // stored alongside opening the ad.
        ADManager.Instance.OpenAd("dj_mfzs");
        SoundManager._soundManager.stop("BG");
        GameManager.CDTYPE = 20;
    }

    /// <summary>
    /// Shows WinUI after delayTime seconds without hiding this screen; it only runs when started
    /// with StartCoroutine.
    /// </summary>
    public IEnumerator delayHide(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        WinUI._Instance.show();
    }





}
