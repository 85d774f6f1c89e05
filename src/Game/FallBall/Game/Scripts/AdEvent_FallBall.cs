/*
 * Routes the outcomes of two video flows, level_fail and dj, into FallBall game state and UI.
 * initEvent registers eight static handlers with EventManager under string event names, and none
 * of them fires until it has run. Ready events decide what gets offered, such as the rebirth
 * countdown, the failure screen or the GameManager.isCdReadey flag, and video events apply the
 * result. The dj handlers branch on GameManager.CDTYPE, a static value that this class never sets,
 * and a value that matches no branch changes nothing. Every handler ignores its _data argument.
 */
using UnityEngine;
using Game.HitBall.Scripts;
using Game.FallBall.Game.Scripts;

namespace Game.FallBall.Game.Scripts
{
	public class AdEvent_FallBall
	{
		/// <summary>
		/// Pairs each event name with a handler, a ready success and fail plus a video success and
		/// fail for each of the two flows.
		/// </summary>
		public static void initEvent()
		{
			EventManager.GetInstance.AddEventListener("level_fail_mfzs_ready_success", levelFailReadySuccess);
			EventManager.GetInstance.AddEventListener("dj_mfzs_ready_success", djReadySuccess);
			EventManager.GetInstance.AddEventListener("level_fail_mfzs_ready_fail", levelFailReadyFail);
			EventManager.GetInstance.AddEventListener("dj_mfzs_ready_fail", djReadyFail);
			
			
			EventManager.GetInstance.AddEventListener("level_fail_mfzs_video_success", levelFailVideoSuccess);
			EventManager.GetInstance.AddEventListener("dj_mfzs_video_success", djVideoSuccess);
			
			EventManager.GetInstance.AddEventListener("level_fail_mfzs_video_fail", levelFailVideoFail);
			EventManager.GetInstance.AddEventListener("dj_mfzs_video_fail", djVideoFail);
		}


		/// <summary>
		/// Whatever CDTYPE holds, a failed dj video only resumes the BG sound.
		/// </summary>
		static void djVideoFail(object _data)
		{
			Debug.Log("wwwwwwwwwwwwwwwwwwffffffffffffffffffffffffffff4");
			SoundManager._soundManager.play("BG");
		}
		/// <summary>
		/// Restarts the game state, shows the failure screen and clears isEnterStop, the same reset
		/// as a successful video but with the failure UI added.
		/// </summary>
		static void levelFailVideoFail(object _data)
		{
			Debug.Log("wwwwwwwwwwwwwwwwwwffffffffffffffffffffffffffff3");
			GameManager._gameManager.GameStarted = true;
			FailUI_FallBall._Instance.show();
			SoundManager._soundManager.play("BG");
			GameManager.isEnterStop = false;
		}
		static void djVideoSuccess(object _data)
		{
			Debug.Log("wwwwwwwwwwwwwwwwwwffffffffffffffffffffffffffff2");
			// CDTYPE 0 and 1 call different GameUI cooldown methods. The branches are separate
			// ifs, but each tests a distinct value, so at most one runs.
			if (GameManager.CDTYPE == 0)
			{
				GameUI._Instance.cdFull();
				SoundManager._soundManager.play("BG");
			}
			if (GameManager.CDTYPE == 1)
			{
				GameUI._Instance.coolDownCdfull();
				SoundManager._soundManager.play("BG");
			}

			// watchVDDiamondNum runs first, then the label is overwritten with the product, e.g.
			// winTotaldiamondNum 5 times rewardNums[rewardNumIndex] 3 shows "15".
			if (GameManager.CDTYPE == 10)
			{
				GameUI._Instance.watchVDDiamondNum(WinUI._Instance.Tex_diamondNum, WinUI._Instance.btn_watchVideo);
				WinUI._Instance.Tex_diamondNum.text =
					(GameManager.winTotaldiamondNum * GameManager.rewardNums[GameManager.rewardNumIndex]).ToString();


				WinUI._Instance.hideBtn_watchVideo();
				SoundManager._soundManager.play("BG");

			}

			// Values 11 and 12 show gift 0 or 1 and hide the WinUI button, while 13 and 14 show
			// the same gifts but hide the FailUI_FallBall button.
			if (GameManager.CDTYPE == 11)
			{
				GetGiftUI._Instance.show(0);
				WinUI._Instance.hideBtn_watchVideo();
				SoundManager._soundManager.play("BG");

			}

			if (GameManager.CDTYPE == 12)
			{
				GetGiftUI._Instance.show(1);
				WinUI._Instance.hideBtn_watchVideo();
				SoundManager._soundManager.play("BG");
			}

			if (GameManager.CDTYPE == 13)
			{
				GetGiftUI._Instance.show(0);
				FailUI_FallBall._Instance.hideBtn_watchVideo();
				SoundManager._soundManager.play("BG");
			}

			if (GameManager.CDTYPE == 14)
			{
				GetGiftUI._Instance.show(1);
				FailUI_FallBall._Instance.hideBtn_watchVideo();
				SoundManager._soundManager.play("BG");
			}


			// Closes FreeCardUI before GetGiftUI opens with 10.
			if (GameManager.CDTYPE == 20)
			{
				FreeCardUI._Instance.hide();
				GetGiftUI._Instance.show(10);
				SoundManager._soundManager.play("BG");
			}
		}

		static void levelFailVideoSuccess(object _data)
		{
			Debug.Log("wwwwwwwwwwwwwwwwwwffffffffffffffffffffffffffff1");
			GameManager._gameManager.GameStarted = true;
			SoundManager._soundManager.play("BG");
			GameManager.isEnterStop = false;
		}
		
		/// <summary>
		/// CDTYPE 0 and 1 clear isCdReadey, yet 2 sets it to true even though the video failed to
		/// get ready.
		/// </summary>
		static void djReadyFail(object _data)
		{
			Debug.Log("ccccccccccccccccffffffffffffffffffffffffffff4");
			if (GameManager.CDTYPE == 0)
			{
				GameManager.isCdReadey = false;
			}
			if (GameManager.CDTYPE == 1)
			{
				GameManager.isCdReadey = false;
			}
			if (GameManager.CDTYPE == 2)
			{
				GameManager.isCdReadey = true;
			}
		}

		static void levelFailReadyFail(object _data)
		{

			Debug.Log("ccccccccccccccccffffffffffffffffffffffffffff3");
			FailUI_FallBall._Instance.show();
		}
        
		/// <summary>
		/// All three values set isCdReadey, and only 0 and 1 also show the GameUI image.
		/// </summary>
		static void djReadySuccess(object _data)
		{
			Debug.Log("ccccccccccccccccffffffffffffffffffffffffffff2");
			if (GameManager.CDTYPE == 0)
			{
				GameManager.isCdReadey = true;
				GameUI._Instance.showjiaImg();
			}
			if (GameManager.CDTYPE == 1)
			{
				GameManager.isCdReadey = true;
				GameUI._Instance.showjiaImg();
			}
			if (GameManager.CDTYPE == 2)
			{
				GameManager.isCdReadey = true;
            }
        }
		

		/// <summary>
		/// Opens rebirthUI with countDown 10, starts it, raises its static runFlag and clears
		/// GameManager.CanRebirth.
		/// </summary>
		static void levelFailReadySuccess(object _data)
		{
			Debug.Log("ccccccccccccccccffffffffffffffffffffffffffff1");
			rebirthUI._Instance.countDown = 10;
			rebirthUI._Instance.show();
			rebirthUI._Instance.play();
			rebirthUI.runFlag = true;
			GameManager.CanRebirth = false;
		}

	}

}
