// Stand-in for Prime31 Google billing: the store calls, answering synchronously that nothing is paid.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public static class GoogleIAB
    {
        // Google Play's BILLING_RESPONSE_RESULT_USER_CANCELED.
        const int NotPurchasedResponse = 1;

        public static void init(string publicKey)
        {
            Debug.Log("GoogleIAB.init (stand-in: billing answers unpaid)");
        }

        public static void queryInventory(string[] skus)
        {
            List<GoogleSkuInfo> skuInfos = new List<GoogleSkuInfo>();
            if (skus != null)
            {
                foreach (string sku in skus) skuInfos.Add(new GoogleSkuInfo(sku));
            }
            Debug.Log("GoogleIAB.queryInventory: no purchases");
            GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(), skuInfos);
        }

        /// <summary>
        /// No purchase screen opens: every purchase fails at once, before this returns.
        /// </summary>
        public static void purchaseProduct(string sku)
        {
            Debug.Log("GoogleIAB.purchaseProduct " + sku + ": not purchased");
            GoogleIABManager.RaisePurchaseFailed(sku + " was not purchased (billing stand-in answers unpaid)", NotPurchasedResponse);
        }

        /// <summary>
        /// Only logs; no consume event is raised.
        /// </summary>
        public static void consumeProduct(string sku)
        {
            Debug.Log("GoogleIAB.consumeProduct " + sku);
        }
    }
}
