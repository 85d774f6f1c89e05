// Stand-in for FairyGUI: GRoot (the stage's root component) and the "Stage Camera" object that ticks Timers.
using UnityEngine;

namespace FairyGUI
{
    public class UIContentScaler
    {
        public enum ScreenMatchMode
        {
            MatchWidth,
            MatchHeight
        }
    }

    public class GRoot : GComponent
    {
        public static GRoot _inst;

        static GRoot()
        {
            EngineHost.Resetting += () => _inst = null;
        }

        /// <summary>
        /// Made on first use, with a DontDestroyOnLoad "Stage Camera" (a Camera and the stage's ticker).
        /// </summary>
        public static GRoot inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new GRoot();
                    _inst.name = "GRoot";
                    _inst.SetSize(Screen.width, Screen.height);
                    GameObject stage = new GameObject("Stage Camera");
                    stage.AddComponent<Camera>();
                    stage.AddComponent<StageEngine>();
                    Object.DontDestroyOnLoad(stage);
                }
                return _inst;
            }
        }

        /// <summary>
        /// The root takes the design size; width and height give it.
        /// </summary>
        public void SetContentScaleFactor(int designResolutionX, int designResolutionY)
        {
            SetSize(designResolutionX, designResolutionY);
        }

        public void SetContentScaleFactor(int designResolutionX, int designResolutionY, UIContentScaler.ScreenMatchMode screenMatchMode)
        {
            SetSize(designResolutionX, designResolutionY);
        }
    }

    class StageEngine : MonoBehaviour
    {
        void Update()
        {
            Timers.inst.Update();
        }
    }
}
