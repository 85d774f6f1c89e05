/*
 * Keeps one persistent object that handles the Android back key, which Unity reports as Escape.
 * The first instance survives scene loads, and any later copy destroys itself in Awake. On Escape,
 * unless ADInstance reports an exit in progress, it either opens the native exit dialog or
 * dispatches setPanel, shows ExitUI or ExitUI2, and opens the exit_game ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitScript : MonoBehaviour
{
      
    /// <summary>
    /// Static, so it outlives the scene and lets copies created by a reload be told apart from the
    /// first instance.
    /// </summary>
    static bool isExist = false;
    private ExitUI exitUI =null;
    private ExitUI2 exitUI2=null;
    
    void Start()
    {
		
    }

    private void Awake()
    {
        if (!isExist) { 
            DontDestroyOnLoad(gameObject);
            isExist = true; 
        }
        else { 
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!ADInstance.Instance.IsExit)
            {
                Debug.Log("22222222222222222222222222");

                // 如果不是非游戏界面，则不响应返回键
                if ((SceneManager.GetActiveScene().buildIndex != 230)
                    && (SceneManager.GetActiveScene().name != "Game")
                    && (Time.timeScale == 0))
                {
                    // Escape is ignored only when all three hold: the build index isn't 230, the
                    // scene isn't named Game, and Time.timeScale is 0.
                    return;
                }

                if (AndroidManager.IsSupportExit()){
                    // 退出确认窗口
                    AndroidManager.OpenExitGame();
                }else{
                    EventManager.GetInstance.DispatchEvent("setPanel", "2");
                    Debug.Log("1111111111111111111");
                    // Scene 0, or a stored SceneIndex of 1, gets ExitUI; every other case gets
                    // ExitUI2.
                    if (SceneManager.GetActiveScene().buildIndex == 0)//主菜单UI面板
                    {
                        exitUI = new ExitUI();
                        exitUI.SetActive(true);
                    }
                    else if (PlayerPrefs.GetInt("SceneIndex")==1)
                    {
                        exitUI = new ExitUI();
                        exitUI.SetActive(true);
                    }
                    else
                    {
                        exitUI2 = new ExitUI2();
                        exitUI2.SetActive(true);
                    }
                    ADManager.Instance.OpenAd("exit_game");
                }
            }
        }
    }
}
