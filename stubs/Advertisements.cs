// Stand-in for the Unity Ads service (UnityEngine.Advertisements), not the service: ads are ready once
// initialized, and a shown ad is printed and reports its result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>
        /// What the next shown ad reports: Finished unless a test sets another.
        /// </summary>
        public static ShowResult showResult = ShowResult.Finished;

        public static string gameId { get; private set; }

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            Advertisement.gameId = gameId;
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return isInitialized;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show()
        {
            Debug.Log("Unity Ads: interstitial shown.");
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log($"Unity Ads: {placementId} shown, {showResult}.");
            options.resultCallback?.Invoke(showResult);
        }
    }
}
