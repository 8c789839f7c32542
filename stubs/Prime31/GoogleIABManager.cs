// Stand-in for Prime31 Google billing: the events the store raises with its answers.
using System;
using System.Collections.Generic;

namespace Prime31
{
    public static class GoogleIABManager
    {
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
#pragma warning disable 0067 // never raised: the stand-in's inventory query always succeeds and nothing is ever paid
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<GooglePurchase> purchaseSucceededEvent;
#pragma warning restore 0067
        public static event Action<string, int> purchaseFailedEvent;

        /// <summary>
        /// Answers come only through these raisers; nothing here contacts Google Play billing.
        /// </summary>
        internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
        {
            if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
        }

        internal static void RaisePurchaseFailed(string error, int response)
        {
            if (purchaseFailedEvent != null) purchaseFailedEvent(error, response);
        }
    }
}
