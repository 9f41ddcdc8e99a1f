// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialized; every ad shown plays to its end.
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public interface IUnityAdsListener
    {
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsDidError(string message);
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public static class Advertisement
    {
        static readonly List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();
        static bool initialized;
        public static void AddListener(IUnityAdsListener listener) => listeners.Add(listener);
        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady(string placementId = null) => initialized;
        /// <summary>
        /// Reports start and a Finished result to each listener at once; Unity Ads reports the
        /// finish when the ad ends.
        /// </summary>
        public static void Show(string placementId = null)
        {
            foreach (var listener in listeners.ToList())
            {
                listener.OnUnityAdsDidStart(placementId);
                listener.OnUnityAdsDidFinish(placementId, ShowResult.Finished);
            }
        }
    }
}
