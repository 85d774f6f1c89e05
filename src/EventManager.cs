/// <summary>
/// 全局事件管理：BaseVo的侦听列表的唯一实例
/// </summary>
public class EventManager : BaseVo
{
    private static EventManager _instance;
    /// <summary>
    /// The instance is made on first access, and every caller shares this one listener list.
    /// </summary>
    public static EventManager GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new EventManager();
            }
            return _instance;
        }
    }

    ///移除所有事件侦听
    public void RemoveAllEvent()
    {
        // The instance survives this, so GetInstance keeps returning it afterwards.
        Dispose();
    }
}

/// <summary>
/// 一个事件名和它的侦听
/// </summary>
public class EventArg
{
    public string ArgName;
    public Event_CallBack CallBack;
}

/// <summary>
/// The payload is a single object; createUIAsync also uses this type and passes the built view.
/// </summary>
public delegate void Event_CallBack(object data);
