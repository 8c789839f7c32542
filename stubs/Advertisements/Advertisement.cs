// Stand-in for Unity Ads: always supported, ready once initialised, and every ad shown is watched to the end.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        static Advertisement()
        {
            Engine.WorldReset += () =>
            {
                initialized = false;
                allowPrecache = false;
            };
        }

        public static bool isSupported
        {
            get { return true; }
        }

        public static bool allowPrecache { get; set; }

        /// <summary>
        /// This stub ignores testMode, whereas Unity Ads uses it to serve test ads.
        /// </summary>
        public static void Initialize(string appId, bool testMode)
        {
            initialized = true;
            Debug.Log("Advertisement.Initialize " + appId);
        }

        public static bool isReady()
        {
            return initialized;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("Advertisement.Show " + zoneId);
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(initialized ? ShowResult.Finished : ShowResult.Failed);
            }
        }
    }
}
