/*
 * Each value's name is the Unity scene name that SceneManager opens.
 */
namespace Caltevia
{
    public class ProjectConstants
    {
        public enum Scenes
        {
            MainGame,
            SettingUI,
            LivesPopup,
            IAP
        }
    }
}
