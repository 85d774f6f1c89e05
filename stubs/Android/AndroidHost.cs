// Stand-in for the Android host (the game's activity and its SDKs): answers the Java calls and sends results back by UnitySendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class AndroidHost
    {
        // Every call the activity got: "method" or "method(arg1,arg2)".
        public static List<string> Calls = new List<string>();
        // false: the ad network has no ad, isAdReady and openAd answer "0#name".
        public static bool AdsReady = true;
        public static string ObjId = "获取为空项目id";
        public static string SceneIndex = "1,2,3,4,5,7,8";
        public static List<string> IconUrls = new List<string>();
        public static bool SupportExit = false;
        public static bool FeeInfo = true;

        internal static readonly AndroidJavaObject Activity = new UnityPlayerActivity();
        private static readonly List<KeyValuePair<int, string[]>> answers = new List<KeyValuePair<int, string[]>>();

        static AndroidHost()
        {
            EngineHost.Resetting += Reset;
            EngineHost.Ticked += Deliver;
        }

        private static void Reset()
        {
            Calls = new List<string>();
            AdsReady = true;
            ObjId = "获取为空项目id";
            SceneIndex = "1,2,3,4,5,7,8";
            IconUrls = new List<string>();
            SupportExit = false;
            FeeInfo = true;
            answers.Clear();
        }

        // UnityPlayer.UnitySendMessage: calls method on the active GameObject of that name, if there is one.
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            GameObject go = GameObject.Find(gameObjectName);
            if (go != null) go.SendMessage(methodName, message);
        }

        // The answer comes on a later frame, as the host's SDKs answer asynchronously.
        internal static void Answer(string gameObjectName, string methodName, string message)
        {
            answers.Add(new KeyValuePair<int, string[]>(Time.frameCount, new[] { gameObjectName, methodName, message }));
        }

        private static void Deliver()
        {
            foreach (KeyValuePair<int, string[]> a in answers.ToArray())
            {
                if (a.Key >= Time.frameCount) continue;
                answers.Remove(a);
                UnitySendMessage(a.Value[0], a.Value[1], a.Value[2]);
            }
        }

        private class UnityPlayerActivity : AndroidJavaObject
        {
            internal override object Invoke(string methodName, object[] args)
            {
                Calls.Add(args.Length == 0 ? methodName : methodName + "(" + string.Join(",", args) + ")");
                Debug.Log("host: " + Calls[Calls.Count - 1]);
                switch (methodName)
                {
                    case "isAdReady": Answer("ADManager", "AdCheckCallBack", (AdsReady ? "1#" : "0#") + args[0]); return null;
                    case "openAd": Answer("ADManager", "VideoCallBack", (AdsReady ? "1#" : "0#") + args[0]); return null;
                    case "getDefaultFeeInfo": return FeeInfo;
                    case "getObjId": return ObjId;
                    case "getSceneIndex": return SceneIndex;
                    case "getIconCount": return IconUrls.Count;
                    case "getIconURL": int i = Convert.ToInt32(args[0]); return i >= 0 && i < IconUrls.Count ? IconUrls[i] : "";
                    case "isSupportExit": return SupportExit;
                    // orderPay never pays: the player can't pay here, so PayManager gets no "1Pay_success".
                    default: return null;
                }
            }
        }
    }
}
