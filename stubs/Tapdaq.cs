// Stand-in for the Tapdaq ad kit (an ad service): ads are ready once loaded, showing one writes it and
// uses it up, and a rewarded video always ends with a valid reward.
using System;
using System.Collections.Generic;

namespace Tapdaq
{
    public enum TDStatus { NotRequired, True, False }
    public enum TDBannerPosition { Top, Bottom }
    public enum TDMBannerSize { Standard }

    public class TDAdEvent
    {
        public string adType;
        public string tag;
    }

    public class TDAdError
    {
        public string message;
    }

    public class TDVideoReward
    {
        public bool RewardValid;
    }

    public class TDSettings
    {
        static TDSettings instance = new TDSettings();
        public string android_applicationID;
        public string android_clientKey;
        public bool autoReloadAds;

        public static TDSettings getInstance()
        {
            return instance;
        }
    }

    public static class TDCallbacks
    {
        public static event Action TapdaqConfigLoaded;
        public static event Action<TDAdError> TapdaqConfigFailedToLoad;
        public static event Action<TDAdEvent> AdAvailable;
        public static event Action<TDVideoReward> RewardVideoValidated;

        internal static void ConfigLoaded() { TapdaqConfigLoaded?.Invoke(); }
        internal static void Available(TDAdEvent e) { AdAvailable?.Invoke(e); }
        internal static void Validated(TDVideoReward r) { RewardVideoValidated?.Invoke(r); }
    }

    public static class AdManager
    {
        static HashSet<string> ready = new HashSet<string>();

        public static void InitWithConsent(TDStatus status)
        {
            // Config loaded fires at once, inside this call, for any consent status, and the
            // failure event never fires. The real kit loads its config over the network, and that
            // load can fail.
            TDCallbacks.ConfigLoaded();
        }

        static void Load(string adType, string tag)
        {
            // Any load succeeds at once and raises AdAvailable during the call. The real kit
            // fetches ads over the network, later, and a fetch may fail.
            ready.Add(adType + ":" + tag);
            TDCallbacks.Available(new TDAdEvent { adType = adType, tag = tag });
        }

        static bool Show(string adType, string tag)
        {
            if (!ready.Remove(adType + ":" + tag))
                return false;
            Console.WriteLine("ad shown: " + adType + " " + tag);
            if (TDSettings.getInstance().autoReloadAds)
                Load(adType, tag);
            return true;
        }

        public static void LoadInterstitial(string tag) { Load("INTERSTITIAL", tag); }
        public static void LoadVideo(string tag) { Load("VIDEO", tag); }
        public static void LoadRewardedVideo(string tag) { Load("REWARD_AD", tag); }
        public static void RequestBanner(TDMBannerSize size) { Load("BANNER", "default"); }
        public static bool IsInterstitialReady(string tag) { return ready.Contains("INTERSTITIAL:" + tag); }
        public static bool IsVideoReady(string tag) { return ready.Contains("VIDEO:" + tag); }
        public static bool IsRewardedVideoReady(string tag) { return ready.Contains("REWARD_AD:" + tag); }
        public static void ShowInterstitial(string tag) { Show("INTERSTITIAL", tag); }
        public static void ShowVideo(string tag) { Show("VIDEO", tag); }

        public static void ShowRewardVideo(string tag, string hashedUserId)
        {
            if (Show("REWARD_AD", tag))
                TDCallbacks.Validated(new TDVideoReward { RewardValid = true });
        }

        public static void ShowBanner(TDBannerPosition position)
        {
            if (ready.Contains("BANNER:default"))
                Console.WriteLine("banner shown: " + position);
        }

        public static void HideBanner()
        {
            Console.WriteLine("banner hidden");
        }

        public static void OnApplicationPause(bool paused)
        {
        }
    }
}
