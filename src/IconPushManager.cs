/*
 * Shows promoted icons in FairyGUI components. The instance is created on first use. On Android,
 * BindUI asks AndroidManager for the icon URLs and keeps two lists of them. It then sets which of
 * the three components are visible, based on the count: a bottom bar holding a list, and two side
 * icons. renderIcon fills the loaders with URLs drawn at random out of the working list. On a
 * click, clickIcon reports the icon's position in the original list and swaps in another URL from
 * the pool. On other platforms all three components are hidden.
 */
using DW;
using FairyGUI;
using UnityEngine;

public class IconPushManager : BaseSprite
{
    /// <summary>
    /// Set only on Android, from AndroidManager.GetIconCount in BindUI; otherwise it stays 0.
    /// </summary>
    private int iconCount = 0;
    
    private static IconPushManager _inst;
    
    /// <summary>
    /// Working pool: each URL placed on screen is removed from it, so the same icon is not shown
    /// twice.
    /// </summary>
    private System.Collections.Generic.List<string> iconList = new System.Collections.Generic.List<string>();
    
    /// <summary>
    /// Unchanged copy in AndroidManager's order; clickIcon uses it to turn a URL back into an
    /// index.
    /// </summary>
    private System.Collections.Generic.List<string> oriList = new System.Collections.Generic.List<string>();
    
    /// <summary>
    /// Creates the instance on the first call; on Android the constructor initialises
    /// AndroidManager.
    /// </summary>
    public static IconPushManager getInst()
    {
        if (_inst == null)
        {
            _inst = new IconPushManager();
        }

        return _inst;
    }
    
    public IconPushManager()
    {
        if(Application.platform == RuntimePlatform.Android){
            AndroidManager.Init();
        }
    }

    /// <summary>
    /// Each call rebuilds both lists, so binding again fetches the URLs afresh.
    /// </summary>
    public void BindUI(GComponent bottomUI,GComponent icon1 = null,GComponent icon2 = null){
        Debug.Log(Application.platform);
        
        if(Application.platform == RuntimePlatform.Android){
            iconList = new System.Collections.Generic.List<string>(); 
            oriList = new System.Collections.Generic.List<string>();
            iconCount = AndroidManager.GetIconCount();
            Debug.Log("icon<<<<<<<<<<<<<<<<<<<<<<<<<<<<<"+iconCount);
            // GetIconURL is called twice per index, once for each list.
            for (int i = 0; i < iconCount; i++){
                iconList.Add(AndroidManager.GetIconURL(i));
                oriList.Add(AndroidManager.GetIconURL(i));
            }

            // The rules by count: 0 hides all three. 1 shows the first non-null side icon and
            // hides the bar. 2 shows the first non-null side icon and hides the bar only when
            // neither side icon exists. 3 to 4 shows the bar, or both side icons when there is no
            // bar. 5 shows the bar plus one side icon, or both side icons when there is no bar. 6
            // or more shows both side icons and leaves the bar as it is.
            if (iconCount==0){
                if (bottomUI!=null)
                {
                    bottomUI.visible = false;
                }
                if (icon1!=null)
                {
                    icon1.visible = false;
                }
                if (icon2!=null)
                {
                    icon2.visible = false;
                }
            }
            else if (iconCount==1){
                Debug.Log("1111111111111111111111111111111");
                if (icon1!=null)
                {
                    icon1.visible = true;
                    if (icon2!=null)
                    {
                        icon2.visible = false;
                    }
                    // In this branch bottomUI is used without a null check, so the layout must
                    // provide it.
                    bottomUI.visible = false;
                    Debug.Log("22222222222222222222222222222222222");
                }else if (icon2!=null)
                {
                    icon2.visible = true;
                    if (icon1!=null)
                    {
                        icon1.visible = false;
                    }
                    bottomUI.visible = false;
                    Debug.Log("33333333333333333333333333333333333333");
                }
                else
                {
                    bottomUI.visible = false;
                    Debug.Log("44444444444444444444444444444444");
                }
            }
            else if (iconCount==2){
                if (icon1!=null)
                {
                    icon1.visible = true;
                }else if (icon2!=null)
                {
                    icon2.visible = true;
                }
                else
                {
                    bottomUI.visible = false;
                }
            }
            else if(iconCount<=4){
                if (bottomUI!=null)
                {
                    bottomUI.visible = true;
                }
                else
                {
                    if (icon1!=null)
                    {
                        icon1.visible = true;
                    }
                    if (icon2!=null)
                    {
                        icon2.visible = true;
                    }
                }
            }else if (iconCount <= 5){
                if (bottomUI!=null)
                {
                    bottomUI.visible = true;
                    if (icon1!=null)
                    {
                        icon1.visible = true;
                    }
                    else if (icon2!=null)
                    {
                        icon2.visible = true;
                    }
                }
                else
                {
                    if (icon1!=null)
                    {
                        icon1.visible = true;
                    }
                    if (icon2!=null)
                    {
                        icon2.visible = true;
                    }
                }   
            }
            else{
                if (icon1!=null)
                {
                    icon1.visible = true;
                }
                if (icon2!=null)
                {
                    icon2.visible = true;
                }
            }
        }else{
            // On other platforms all three components are hidden.
            if (bottomUI!=null)
            {
                bottomUI.visible = false;
            }
            if (icon1!=null)
            {
                icon1.visible = false;
            }
            if (icon2!=null)
            {
                icon2.visible = false;
            }
        }

        // Runs on every platform, after the visibility pass.
        renderIcon(bottomUI,icon1,icon2);
    }

    /// <summary>
    /// Each loader filled here takes a URL out of iconList through MathUtil.randomRemove and gets
    /// clickIcon as a click handler.
    /// </summary>
    private void renderIcon(GComponent bottomUI,GComponent icon1,GComponent icon2)
    {
        Debug.Log("1111111111111111");
        // With 3 or more icons and a bottom bar the bar's list is filled first; without a bar
        // the side icons take the icons.
        if (iconCount >= 3 && bottomUI!=null){
            // The number of slots comes from the layout's list, not from iconCount. For example, 4
            // icons and a 3-slot list: three URLs go to the list and one is left for a side icon.
            for (int i = 0; i < bottomUI.GetChild("list").asList.numChildren; i++)
            {
                Debug.Log("222222222222");
                bottomUI.GetChild("list").asList.GetChildAt(i).asCom.GetChild("loader").asLoader.url = MathUtil.randomRemove(iconList);
                bottomUI.GetChild("list").asList.GetChildAt(i).onClick.Add(clickIcon);
                Debug.Log("33333333333333");
            }
            // For 3 to 5 icons only one side icon is filled; for 6 or more both are, using what
            // the list left behind.
            if (iconCount < 6){
                if (icon1!=null)
                {
                    icon1.GetChild("loader").asLoader.url = MathUtil.randomRemove(iconList);
                    icon1.onClick.Add(clickIcon);
                }
                else if (icon2!=null)
                {
                    icon2.GetChild("loader").asLoader.url = MathUtil.randomRemove(iconList);
                    icon2.onClick.Add(clickIcon);
                }
            }
            else{
                if (icon1!=null)
                {
                    icon1.GetChild("loader").asLoader.url = MathUtil.randomRemove(iconList);
                    icon1.onClick.Add(clickIcon);
                }
                if (icon2!=null)
                {
                    icon2.GetChild("loader").asLoader.url = MathUtil.randomRemove(iconList);
                    icon2.onClick.Add(clickIcon);
                }
            }
        }else{
            // With fewer than 3 icons, or no bar: 0 or 1 icon fills the first non-null side icon,
            // and 2 fill both side icons if they exist.
            if (iconCount < 2){
                if (icon1!=null)
                {
                    icon1.GetChild("loader").asLoader.url = MathUtil.randomRemove(iconList);
                    icon1.onClick.Add(clickIcon);
                }
                else if (icon2!=null)
                {
                    icon2.GetChild("loader").asLoader.url = MathUtil.randomRemove(iconList);
                    icon2.onClick.Add(clickIcon);
                }
            }            
            else{
                if (icon1!=null)
                {
                    icon1.GetChild("loader").asLoader.url = MathUtil.randomRemove(iconList);
                    icon1.onClick.Add(clickIcon);
                }
                if (icon2!=null)
                {
                    icon2.GetChild("loader").asLoader.url = MathUtil.randomRemove(iconList);
                    icon2.onClick.Add(clickIcon);
                }
            }            
        }
    }

    /// <summary>
    /// Reports the clicked URL's index in oriList, which List.IndexOf gives as -1 if the URL is
    /// absent. Then, while the pool still holds URLs, the loader shows the URL that
    /// MathUtil.randomExchange returns from the pool.
    /// </summary>
    private void clickIcon(EventContext context)
    {
        Debug.Log("aaaaaaaaaaaaaaaaaa");
        AndroidManager.OnIconClicked(oriList.IndexOf((context.sender as GComponent).GetChild("loader").asLoader.url));
        Debug.Log("bbbbbbbbbbbbbbbbbb");
        if (iconList.Count > 0){
            (context.sender as GComponent).GetChild("loader").asLoader.url = MathUtil.randomExchange(iconList,(context.sender as GComponent).GetChild("loader").asLoader.url);
        }
    }
}
