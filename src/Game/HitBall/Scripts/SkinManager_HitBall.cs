using UnityEngine;

namespace Game.HitBall.Scripts
{
	/// <summary>
	/// HitBall's skin panel. Owned skins are kept in PlayerPrefs as "HitBallSkin" + index (1 = owned).
	/// </summary>
	public class SkinManager_HitBall : MonoBehaviour
	{
		public static SkinManager_HitBall Instance;
		public GameObject skinPanel;
		public GameObject btnVideo;
		/// <summary>
		/// The skin the panel offers for a video.
		/// </summary>
		public int skinIndex;

		void Awake()
		{
			Instance = this;
		}

		public void setBtnVideo(bool show)
		{
			btnVideo.SetActive(show);
		}

		public void rewardSkin()
		{
			PlayerPrefs.SetInt("HitBallSkin" + skinIndex, 1);
			closeSkinPanel();
		}

		public void closeSkinPanel()
		{
			skinPanel.SetActive(false);
		}
	}
}
