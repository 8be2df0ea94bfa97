// Stand-in for the ad service (UnityEngine.Advertisements): no adverts are fetched or shown. It is
// ready once initialized, and Show reports Finished through the callback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        public static bool isShowing { get; private set; }

        public static void Initialize(string gameId, bool testMode) { initialized = true; }

        public static bool IsReady(string placementId) { return initialized; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            isShowing = true;
            Host.Out("ad: " + (placementId ?? "default") + " shown");
            isShowing = false;
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
