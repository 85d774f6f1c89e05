using UnityEngine;
using Game.HitBall.Scripts;
using Game.FallBall.Game.Scripts;

namespace Game.HitBall.Scripts
{
	/// <summary>
	/// Maps HitBall ad events to UI reactions. The ready events set whether a video is offered. The
	/// video events apply the outcome of a watched video.
	/// </summary>
	public class AdEvent_HitBall
	{
		/// <summary>
		/// Call once before any ad event is raised. Every handler ignores its payload.
		/// </summary>
		public static void initEvent()
		{
			EventManager.GetInstance.AddEventListener("level_fail_mfzs_ready_success", checkFun1);
			EventManager.GetInstance.AddEventListener("level_fail_mfzs_ready_fail", checkFun2);

			EventManager.GetInstance.AddEventListener("dj_mfzs_ready_success", checkFun3);
			EventManager.GetInstance.AddEventListener("dj_mfzs_ready_fail", checkFun4);
			
			EventManager.GetInstance.AddEventListener("skin_ready_success", checkFun5);
			EventManager.GetInstance.AddEventListener("skin_ready_fail", checkFun6);
			

			EventManager.GetInstance.AddEventListener("level_fail_mfzs_video_success", watchFun1);
			EventManager.GetInstance.AddEventListener("level_fail_mfzs_video_fail", watchFun2);
			
			EventManager.GetInstance.AddEventListener("dj_mfzs_video_success", watchFun3);
			EventManager.GetInstance.AddEventListener("dj_mfzs_video_fail", watchFun4);
			
			EventManager.GetInstance.AddEventListener("skin_video_success", watchFun5);
			EventManager.GetInstance.AddEventListener("skin_video_fail", watchFun6);
		}


		static void checkFun1(object _data)
		{
			ButtonCanvas.hasVideo = true;
		}
		/// <summary>
		/// If no video is ready after a level fail, the lose flow runs at once instead of offering
		/// a revive.
		/// </summary>
		static void checkFun2(object _data)
		{
			ButtonCanvas.Instance.PostLose();
        }
        
		static void checkFun3(object _data)
		{
			ButtonCanvas.Instance.propPanel.SetActive(true);
		}
		static void checkFun4(object _data)
		{
			ButtonCanvas.Instance.propPanel.SetActive(false);
		}
		
		static void checkFun5(object _data)
		{
			SkinManager_HitBall.Instance.setBtnVideo(true);
		}
		static void checkFun6(object _data)
		{
			SkinManager_HitBall.Instance.setBtnVideo(false);
		}
		
		
		static void watchFun1(object _data)
		{
			ButtonCanvas.Instance.ReviveGame();
		}
		/// <summary>
		/// A failed video ends the level the same way as having no video ready.
		/// </summary>
		static void watchFun2(object _data)
		{
			ButtonCanvas.Instance.PostLose();
		}
		
		static void watchFun3(object _data)
		{
			PropManager.Instance.videoReward();
		}
		static void watchFun4(object _data)
		{
			PropManager.Instance.videoFail();
		}
		
		
		static void watchFun5(object _data)
		{
			SkinManager_HitBall.Instance.rewardSkin();
		}
		/// <summary>
		/// Closing the panel without rewardSkin means the skin is not granted.
		/// </summary>
		static void watchFun6(object _data)
		{
			SkinManager_HitBall.Instance.closeSkinPanel();
		}
		
		
		

	}

}
