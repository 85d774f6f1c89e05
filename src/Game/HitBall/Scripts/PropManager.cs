using UnityEngine;

namespace Game.HitBall.Scripts
{
	/// <summary>
	/// HitBall's props, counted in PlayerPrefs "HitBallProp".
	/// </summary>
	public class PropManager : MonoBehaviour
	{
		public static PropManager Instance;

		void Awake()
		{
			Instance = this;
		}

		public void videoReward()
		{
			PlayerPrefs.SetInt("HitBallProp", PlayerPrefs.GetInt("HitBallProp") + 1);
		}

		/// <summary>
		/// An unwatched video gives no prop.
		/// </summary>
		public void videoFail()
		{
		}
	}
}
