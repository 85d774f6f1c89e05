/*
 * Keeps shared game state (flags, level, time strings) in one object created on first use of
 * Instance; being a plain static, it outlives scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// CORE数据管理类
/// </summary>
public class ADInstance
{ 
    public bool IsPass_mfzs;//是否通关模拟抓手
    public bool IsSkin;//是否换皮肤
    public bool IsDouble_fail;
    public bool IsWin;
    public bool IsExit;
    public bool IsServ;
    public bool Isaccomplish;
    public int Level;
    public string Customs;
    /// <summary>
    /// Starts empty rather than null, unlike Customs.
    /// </summary>
    public string HoleTime = "";
    public string TimeNum = "";
    private static ADInstance _instance;
    public static ADInstance Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ADInstance();
            }
            return _instance;
        }
    }
}
