using UnityEngine;

namespace Game.HitBall.Scripts
{
	/// <summary>
	/// HitBall's lose and prop panels.
	/// </summary>
	public class ButtonCanvas : MonoBehaviour
	{
		public static ButtonCanvas Instance;
		/// <summary>
		/// Set when a revive video is ready.
		/// </summary>
		public static bool hasVideo = false;
		public GameObject losePanel;
		public GameObject propPanel;

		void Awake()
		{
			Instance = this;
		}

		/// <summary>
		/// Play stops while the lose panel shows.
		/// </summary>
		public void PostLose()
		{
			losePanel.SetActive(true);
			Time.timeScale = 0;
		}

		public void ReviveGame()
		{
			losePanel.SetActive(false);
			Time.timeScale = 1;
		}
	}
}
