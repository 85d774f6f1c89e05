/*
 * A skin shop screen built with FairyGUI. Awake loads the SkinUI component, attaches it to the
 * Sprite layer and wires the close and home buttons. The list is rendered in Start and again on
 * each show. Each rendered item gets its name, image, price and owned look from PlayerPrefs
 * "itemIndex{i}", mirrored in ItemIndex. Clicking an item either selects an owned skin or opens
 * the unlock tip or the not-enough tip through controller c1. Unlocking subtracts the price from
 * PlayerPrefs "diamondNum" and marks the skin owned. The chosen skin is kept in
 * GameManager.itemClick.
 */
using FairyGUI;
using UnityEngine;
using UnityEngine.UI;

public class SkinUI_FallBall : MonoBehaviour
{
    private GComponent mainCom;
    private GComponent btn_nextLevel;
    private GComponent btn_home;
    private GComponent skinTipUI;
    private GComponent notEnoughTip;
    private GComponent btn_unLock;
    private GComponent btn_close;
    private GComponent btn_close1;

    public GList list;
    private Controller controller;

    private GTextField Tex_nextlev;

    private GTextField tex_diamondNum;

    /// <summary>
    /// onItemRender writes ItemIndex[i] for each rendered item, so this count must not exceed the
    /// array length of 4.
    /// </summary>
    public int listNumItems = 4;
    public int[] ItemIndex = new int[4];

    public static SkinUI_FallBall _Instance;

    void Awake()
    {
        _Instance = this;

        GRoot.inst.SetContentScaleFactor(640, 1136);


        UIPackage.AddPackage("UI/MainView");
        mainCom = UIPackage.CreateObject("MainView", "SkinUI").asCom;
       
        LayerManager.getInst().getLayer("Sprite").AddChild(mainCom);
        mainCom.SetSize(GRoot.inst.width, GRoot.inst.height);
        mainCom.AddRelation(GRoot.inst, RelationType.Size);
        
        
        btn_home = mainCom.GetChild("btn_home").asCom;
        btn_home.onClick.Add(btn_homeOnClick);

        skinTipUI = mainCom.GetChild("skinTipUI").asCom;
        notEnoughTip = mainCom.GetChild("NotEnoughTip").asCom;
        btn_unLock = skinTipUI.GetChild("btn_unLock").asCom;
        tex_diamondNum = skinTipUI.GetChild("tex_diamondNum").asTextField;
        btn_close = skinTipUI.GetChild("btn_close").asCom;
        btn_close1 = notEnoughTip.GetChild("btn_close").asCom;

        btn_close.onClick.Add(btn_closeOnClick);
        btn_close1.onClick.Add(btn_closeOnClick);

        // Page 0 shows no tip, page 1 the unlock tip and page 2 the not-enough tip, as set by the
        // handlers below.
        controller = mainCom.GetController("c1");
        controller.selectedIndex = 0;

        // Skin 0 is marked owned on every Awake, so it never needs unlocking.
        PlayerPrefs.SetInt("itemIndex0", 1);
        list = mainCom.GetChild("list") as GList;
        
        list.onClickItem.Add(onItemClick);

    }


    private void onItemClick(EventContext context)
    {
        GameManager.isChoosed = true;
        // The item name comes from onItemRender's "tb_" + index. An unmatched name leaves index at
        // 0.
        int index = 0;

        switch ((context.data as GComponent).name)
        {
            case "tb_0":
                index = 0;
                break;
            case "tb_1":
                index = 1;
                break;
            case "tb_2":
                index = 2;
                break;
            case "tb_3":
                index = 3;
                break;
         
           
        }

        list.GetChildAt(index).visible = true;
        
        int diamondNum = PlayerPrefs.GetInt("diamondNum");
        // Reads the price back from the label that onItemRender filled in. int.Parse throws if the
        // label is not a number.
        int price = int.Parse(list.GetChildAt(index).asCom.GetChild("tex_diamondNum").text);
        // For an owned item, the click only moves the check mark to it.
        if (list.GetChildAt(index).asCom.GetChild("tex_hadIt").visible)
        {
            GameManager.itemClick = index;
            hideAllimgGou();
            list.GetChildAt(index).asCom.GetChild("img_gou").visible = true;

        }
        
        // Example: with 1200 diamonds, item 1 (price 1000) opens the unlock tip, while item 2
        // (price 1500) falls through to the not-enough case below.
        if (price<= diamondNum && !list.GetChildAt(index).asCom.GetChild("tex_hadIt").visible)
        {
            
            controller.selectedIndex = 1;
            tex_diamondNum.text = $"{price}";
            // Set replaces the earlier handler, so the button unlocks only the most recently
            // clicked item and price.
            btn_unLock.onClick.Set(()=> btn_unLockOnClick(index,price));
        }

        if (price > diamondNum&&ItemIndex[index]==0)
        {
            controller.selectedIndex = 2;
        }



    }


    void Start()
    {
        list.itemRenderer = onItemRender;
        list.numItems = listNumItems;


    }

    private void btn_unLockOnClick(int index, int price)
    {
        controller.selectedIndex = 0;
       

        // The balance is not checked again here. The tip opens only after onItemClick has
        // confirmed that price <= diamondNum.
        PlayerPrefs.SetInt("diamondNum", PlayerPrefs.GetInt("diamondNum")-price);
        GameUI._Instance.showDiamondNum();
        ItemIndex[index] = 1;
        PlayerPrefs.SetInt("itemIndex" + index, 1);

        savenextSkinDiamond(index);
        hasIt(list.GetChildAt(index));
        GameManager.itemClick = index;
        hideAllimgGou();
        showChoosed();
    }

    private void savenextSkinDiamond(int index)
    {
      // Stores the price of the skin after this one. The last skin has no next skin, so it is
      // skipped.
      if (index<GameManager.skinTotalNum-1)
      {
          int diamond = int.Parse(list.GetChildAt(index+1).asCom.GetChild("tex_diamondNum").text);

          PlayerPrefs.SetInt("nextSkinDiamond", diamond);
          Debug.Log("nextSkinDiamond"+diamond);
      }
    }

    private void onItemRender(int indexs, GObject obj)
    {
       string name = "tb_" + indexs;

        obj.name = name;
        (obj.asCom.GetChild("img") as GLoader).url = UIPackage.GetItemURL("MainView", name);


        GObject Child = list.GetChildAt(indexs);

        if (indexs>0)
        {
           
            // Item 0 keeps the price from the package. The others get 500 + i*500, so item 1 costs
            // 1000 and item 3 costs 2000.
            Child.asCom.GetChild("tex_diamondNum").text = "" + (500+indexs*500);
        }



        // A missing key reads as 0, which means not owned.
        ItemIndex[indexs] = PlayerPrefs.GetInt("itemIndex" + indexs);
        if (ItemIndex[indexs] == 1)
        {
           
            hasIt(Child);
        
        }

        else
        {
            notHasIt(Child);
        }

       
        // Runs for every rendered item and clears all check marks, then puts one back on
        // GameManager.itemClick.
        hideAllimgGou();
        showChoosed();


    }

    public void hideAllimgGou()
    {

        // Assumes the list already holds at least listNumItems children.
        for (int i = 0; i < listNumItems; i++)
        {
           


            list.GetChildAt(i).asCom.GetChild("img_gou").visible = false;

        }

    }

    public void showChoosed()
    {
        list.GetChildAt(GameManager.itemClick).asCom.GetChild("img_gou").visible=true;
    }
    /// <summary>
    /// The owned look shows the "had it" text and white frame and hides the price, diamond icon and
    /// black frame. notHasIt shows the reverse.
    /// </summary>
    public void hasIt(GObject child)
    {


            child.asCom.GetChild("img_gou").visible = false;
            child.asCom.GetChild("tex_hadIt").visible = true;
            child.asCom.GetChild("img_baiKuang").visible = true;
            child.asCom.GetChild("tex_diamondNum").visible = false;
            child.asCom.GetChild("img_diamond").visible = false;
            child.asCom.GetChild("img_heiKuang").visible = false;
           
        
    }

    public void notHasIt(GObject child)
    {

       
            child.asCom.GetChild("img_gou").visible = false;
            child.asCom.GetChild("tex_hadIt").visible = false;
            child.asCom.GetChild("img_baiKuang").visible = false;
            child.asCom.GetChild("tex_diamondNum").visible = true;
            child.asCom.GetChild("img_diamond").visible = true;
            child.asCom.GetChild("img_heiKuang").visible = true;
        
   
    }


    private void btn_homeOnClick()
    {
       
        hide();

    }

    private void btn_closeOnClick()
    {
        controller.selectedIndex = 0;
    }

    private void btn_close1OnClick()
    {
    }

    public void show()
    {

        mainCom.visible = true;

        // Rendering again refreshes prices and ownership from PlayerPrefs each time the shop
        // opens.
        list.itemRenderer = onItemRender;
        list.numItems = listNumItems;
        ADManager.Instance.OpenAd("banner");

    }

    public void hide()
    {

        mainCom.visible = false;
        MainUI_FallBall._Instance.isShowSkinHongDian();
    }

    public void dispose()
    {

        mainCom.Dispose();
    }


}
