using UnityEngine;


/// <summary>
/// Start waits one second, then broadcasts "ChengGong", which TipMusic listens for to close itself.
/// </summary>
public class CountDown : MonoBehaviour
{

    void Start()
    {
        Debug.Log("开始执行倒计时");
        // Count runs once, one second after Start.
        Invoke("Count", 1);
    }

    bool counted;

    // Runs once: from the timer, or from OnDestroy when the object goes before the timer fires.
    void Count()
    {
        if (counted) return;
        counted = true;
        Debug.Log("倒计时完成发送事件");
        EventManager.GetInstance.DispatchEvent("ChengGong");   
        Destroy(gameObject.GetComponent<CountDown>());
    }
    void OnDestroy()
    {
        Count();
    }
}
