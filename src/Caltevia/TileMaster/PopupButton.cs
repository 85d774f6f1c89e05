/*
 * Gates a popup button on an ad-readiness check: on enable it queries the ad manager for the
 * "home_mfzs" placement and listens for its success and fail events. Those events set a static
 * flag that OpenSpecifiedPopup reads before opening the serialized popup scene through the scene
 * manager singleton.
 */
using Caltevia;
using Caltevia.TileMaster;
using UnityEngine;
using UnityEngine.UI;
using static Caltevia.ProjectConstants;

namespace Caltevia.TileMaster
{
    public class PopupButton : MonoBehaviour
    {
        [SerializeField]
        private ProjectConstants.Scenes popupScene;
        /// <summary>
        /// Compares the serialized scene by name, so only LivesPopup and IAP open anything, and
        /// only while the readiness flag is true.
        /// </summary>
        public void OpenSpecifiedPopup()
        {
            SceneName = popupScene.ToString();
            Debug.Log("当前主页钻石按钮"+ popupScene.ToString());
            if (ButAds)
            {
                Debug.Log("视频准备成功" + SceneName);
                if (ProjectConstants.Scenes.LivesPopup.ToString() == SceneName)
                {
                    Debug.Log("钻石");
                    MonoSingleton<SceneManager>.Instance.OpenPopup(ProjectConstants.Scenes.LivesPopup);
                }
                else if (SceneName == ProjectConstants.Scenes.IAP.ToString())
                {
                    Debug.Log("体力");
                    MonoSingleton<SceneManager>.Instance.OpenPopup(ProjectConstants.Scenes.IAP);
                }
            }
            else
            { Debug.Log("视频没有准备好");
            }
        }
        /// <summary>
        /// Static, so while one instance holds it, later-enabled instances skip the query and
        /// register no listeners.
        /// </summary>
        static bool IsAds = false;
        /// <summary>
        /// Shared by every instance; stays false until a success event arrives.
        /// </summary>
        public static bool ButAds = false;
        private void OnEnable()
        {
            if (!IsAds)
            {
                IsAds = true;
                ADManager.Instance.IsAdReady("home_mfzs");
                EventManager.GetInstance.AddEventListener("home_mfzs_ready_success", Check_success);
                EventManager.GetInstance.AddEventListener("home_mfzs_ready_fail", Check_fail);
                Debug.Log("当前主页钻石按钮"+ "当前主页钻石按钮" + "当前主页钻石按钮" + "当前主页钻石按钮" + "当前主页钻石按钮");
            }

        }
        private void OnDisable()
        {
            // Clearing the guard lets the next enable query again.
            IsAds = false;
            EventManager.GetInstance.RemoveEventListener("home_mfzs_ready_success", Check_success);
            EventManager.GetInstance.RemoveEventListener("home_mfzs_ready_fail", Check_fail);
        }
        void Check_success(object obj)
        {
            ButAds = true;
        }
        void Check_fail(object obj)
        {
            ButAds = false;
        }
        private static string SceneName = "";
       

    }
}
