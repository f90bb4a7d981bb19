// Stand-in for the AdMob plug-in (namespace admob), not the ad service: an interstitial is ready as
// soon as it is loaded, and every ad or banner shown or removed is printed.
using UnityEngine;

namespace admob
{
    /// <summary>
    /// Each call only prints or sets a flag: loadInterstitial raises onAdLoaded at once and
    /// showInterstitial raises onAdClosed at once, both through interstitialEventHandler with an
    /// empty message.
    /// </summary>
    public delegate void AdmobEventHandler(string eventName, string msg);

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public static class AdPosition
    {
        public const int TOP_LEFT = 1;
        public const int TOP_CENTER = 2;
        public const int TOP_RIGHT = 3;
        public const int BOTTOM_LEFT = 4;
        public const int BOTTOM_CENTER = 5;
        public const int BOTTOM_RIGHT = 6;
    }

    public static class AdmobEvent
    {
        public const string onAdLoaded = "onAdLoaded";
        public const string onAdClosed = "onAdClosed";
    }

    public class Admob
    {
        private static Admob instance;

        private bool interstitialReady;

        public AdmobEventHandler interstitialEventHandler;

        public static Admob Instance()
        {
            return instance ?? (instance = new Admob());
        }

        public void initAdmob(string bannerID, string fullID)
        {
            Debug.Log($"AdMob: banner ID \"{bannerID}\", interstitial ID \"{fullID}\".");
        }

        public void setTesting(bool testing)
        {
            Debug.Log("AdMob: test mode " + (testing ? "on." : "off."));
        }

        public void loadInterstitial()
        {
            interstitialReady = true;
            interstitialEventHandler?.Invoke(AdmobEvent.onAdLoaded, "");
        }

        public bool isInterstitialReady()
        {
            return interstitialReady;
        }

        public void showInterstitial()
        {
            interstitialReady = false;
            Debug.Log("AdMob: interstitial shown.");
            interstitialEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
        }

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            Debug.Log($"AdMob: banner \"{instanceName}\" shown at position {position}.");
        }

        public void removeBanner(string instanceName)
        {
            Debug.Log($"AdMob: banner \"{instanceName}\" removed.");
        }
    }
}
