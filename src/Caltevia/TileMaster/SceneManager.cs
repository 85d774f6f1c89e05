/*
 * Opens Unity scenes by the text of a ProjectConstants.Scenes value, so Scenes.IAP loads the scene
 * named "IAP". Loads add to the open scenes unless additive is false, and OpenPopup always adds.
 */
using UnityEngine.SceneManagement;

namespace Caltevia.TileMaster
{
    /// <summary>
    /// Opens the Unity scene named after a ProjectConstants.Scenes value.
    /// </summary>
    public class SceneManager : MonoSingleton<SceneManager>
    {
        public void OpenScene(ProjectConstants.Scenes scene, object data = null, bool additive = true)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene.ToString(), additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
        }

        public void OpenPopup(ProjectConstants.Scenes scene)
        {
            OpenScene(scene);
        }
    }
}
