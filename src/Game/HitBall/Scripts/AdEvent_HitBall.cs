/*
 * Connects the outcomes of three video flows, level_fail, dj and skin, to HitBall UI and managers.
 * initEvent registers twelve handlers with EventManager by event name, and the level_fail and dj
 * names are the same strings AdEvent_FallBall listens for. Each flow has a ready pair that toggles
 * what is offered and a video pair that applies or abandons the result. Handlers forward to
 * singleton instances and ignore _data.
 */
using UnityEngine;
using Game.HitBall.Scripts;
using Game.FallBall.Game.Scripts;

namespace Game.HitBall.Scripts
{
	public class AdEvent_HitBall
	{
		public static void initEvent()
		{
			EventManager.GetInstance.AddEventListener("level_fail_mfzs_ready_success", levelFailReadySuccess);
			EventManager.GetInstance.AddEventListener("level_fail_mfzs_ready_fail", levelFailReadyFail);

			EventManager.GetInstance.AddEventListener("dj_mfzs_ready_success", djReadySuccess);
			EventManager.GetInstance.AddEventListener("dj_mfzs_ready_fail", djReadyFail);
			
			EventManager.GetInstance.AddEventListener("skin_ready_success", skinReadySuccess);
			EventManager.GetInstance.AddEventListener("skin_ready_fail", skinReadyFail);
			

			EventManager.GetInstance.AddEventListener("level_fail_mfzs_video_success", levelFailVideoSuccess);
			EventManager.GetInstance.AddEventListener("level_fail_mfzs_video_fail", levelFailVideoFail);
			
			EventManager.GetInstance.AddEventListener("dj_mfzs_video_success", djVideoSuccess);
			EventManager.GetInstance.AddEventListener("dj_mfzs_video_fail", djVideoFail);
			
			EventManager.GetInstance.AddEventListener("skin_video_success", skinVideoSuccess);
			EventManager.GetInstance.AddEventListener("skin_video_fail", skinVideoFail);
		}


		static void levelFailReadySuccess(object _data)
		{
			// Only sets a static flag, so nothing is shown to the player at this point.
			ButtonCanvas.hasVideo = true;
		}
		static void levelFailReadyFail(object _data)
		{
			// A failed ready and a failed video both end in PostLose, so the lost game finishes
			// either way.
			ButtonCanvas.Instance.PostLose();
        }
        
		static void djReadySuccess(object _data)
		{
			// The prop panel's visibility follows whether the dj video became ready.
			ButtonCanvas.Instance.propPanel.SetActive(true);
		}
		static void djReadyFail(object _data)
		{
			ButtonCanvas.Instance.propPanel.SetActive(false);
		}
		
		static void skinReadySuccess(object _data)
		{
			// The skin video button is enabled or disabled to match readiness.
			SkinManager_HitBall.Instance.setBtnVideo(true);
		}
		static void skinReadyFail(object _data)
		{
			SkinManager_HitBall.Instance.setBtnVideo(false);
		}
		
		
		static void levelFailVideoSuccess(object _data)
		{
			// The game is revived only on a successful video.
			ButtonCanvas.Instance.ReviveGame();
		}
		static void levelFailVideoFail(object _data)
		{
			ButtonCanvas.Instance.PostLose();
		}
		
		static void djVideoSuccess(object _data)
		{
			PropManager.Instance.videoReward();
		}
		static void djVideoFail(object _data)
		{
			PropManager.Instance.videoFail();
		}
		
		
		static void skinVideoSuccess(object _data)
		{
			// Success grants the skin, while failure just closes the panel with no reward.
			SkinManager_HitBall.Instance.rewardSkin();
		}
		static void skinVideoFail(object _data)
		{
			SkinManager_HitBall.Instance.closeSkinPanel();
		}
		
		
		

	}

}
