// Stand-in for Unity Ads: serves no ads; its placements are ready once initialised with a game ID.
using System;

namespace UnityEngine.Monetization
{
    public enum ShowResult { Finished, Skipped, Failed }

    public class ShowAdCallbacks
    {
        public Action<ShowResult> finishCallback;
    }

    public class ShowAdPlacementContent
    {
        public static ShowResult result = ShowResult.Finished; // how the viewer ends each ad; only a test sets another
        internal string placementId;

        public void Show() { Show(new ShowAdCallbacks()); }

        public void Show(ShowAdCallbacks callbacks)
        {
            Debug.Log("Unity Ads shows " + placementId);
            // Reports the static result at once, while the real SDK calls back only when the
            // viewer ends the ad.
            callbacks.finishCallback?.Invoke(result);
        }
    }

    public static class Monetization
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = gameId != "";
            Debug.Log("Unity Ads initialised with game ID \"" + gameId + "\"");
        }

        /// <summary>
        /// Every placement counts as ready after initialising, while the real SDK checks each
        /// placement.
        /// </summary>
        public static bool IsReady(string placementId) { return initialized; }

        public static ShowAdPlacementContent GetPlacementContent(string placementId)
        {
            return IsReady(placementId) ? new ShowAdPlacementContent { placementId = placementId } : null;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum BannerPosition { BOTTOM_CENTER }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) { return Monetization.Monetization.IsReady(placementId); }

        public static class Banner
        {
            static BannerPosition position;

            public static void SetPosition(BannerPosition bannerPosition) { position = bannerPosition; }
            public static void Show(string placementId) { Debug.Log("Unity Ads shows " + placementId + " at " + position); }
            public static void Hide() { Debug.Log("Unity Ads hides the banner"); }
        }
    }
}
