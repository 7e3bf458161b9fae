// Stand-in for the Polymer (UPSDK) ad SDK (namespace Polymer): privacy status in PlayerPrefs, EU
// user from the POLY_EU_USER setting, load callbacks answered on the next frame. No ad is ever shown. Not the SDK's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Polymer
{
    public class UPConstant
    {
        public enum UPAccessPrivacyInfoStatusEnum
        {
            UPAccessPrivacyInfoStatusUnkown = 0,
            UPAccessPrivacyInfoStatusFailed,
            UPAccessPrivacyInfoStatusAccepted,
            UPAccessPrivacyInfoStatusDefined,
        }
    }

    public class PolyBaseApi
    {
        public const string PrivacyKey = "PolyAccessPrivacyInfoStatus";
        public const string InitRewardPlacement = "reward";

        // Set by initPolyAdSDK (tests read and reset it).
        public static bool Initialized;

        private static Action<string, string> rewardLoadSuccess;

        public static UPConstant.UPAccessPrivacyInfoStatusEnum getAccessPrivacyInfoStatus()
        {
            return (UPConstant.UPAccessPrivacyInfoStatusEnum)PlayerPrefs.GetInt(PrivacyKey, 0);
        }

        public static void updateAccessPrivacyInfoStatus(UPConstant.UPAccessPrivacyInfoStatusEnum value)
        {
            PlayerPrefs.SetInt(PrivacyKey, (int)value);
            PlayerPrefs.Save();
        }

        public static void isEuropeanUnionUser(Action<bool, string> callback)
        {
            bool eu = Environment.GetEnvironmentVariable("POLY_EU_USER") == "1";
            if (callback != null) callback(eu, eu ? "european union user" : "not european union user");
        }

        public static void initPolyAdSDK(int androidChannel)
        {
            Initialized = true;
            Debug.Log("PolyBaseApi.initPolyAdSDK " + androidChannel);
            ReportRewardLoaded(InitRewardPlacement);
        }

        public static void setRewardVideoLoadCallback(Action<string, string> success, Action<string, string> fail)
        {
            rewardLoadSuccess = success;
        }

        public static void setIntersitialLoadCallback(string cpPlaceId, Action<string, string> success, Action<string, string> fail)
        {
        }

        public static void showRewardAd(string cpCustomId)
        {
            Debug.Log("PolyBaseApi.showRewardAd " + cpCustomId + " (no ad is shown)");
            ReportRewardLoaded(cpCustomId);
        }

        // The SDK answers later on the main thread: a hidden object reports the loads next frame.
        private static Loader loader;

        private static void ReportRewardLoaded(string cpPlaceId)
        {
            if (loader == null) loader = new GameObject("PolySDK").AddComponent<Loader>();
            loader.pending.Add(cpPlaceId);
        }

        private class Loader : MonoBehaviour
        {
            public readonly List<string> pending = new List<string>();

            void Update()
            {
                foreach (string id in pending.ToArray())
                {
                    pending.Remove(id);
                    if (rewardLoadSuccess != null) rewardLoadSuccess(id, "loaded");
                }
            }
        }
    }
}
