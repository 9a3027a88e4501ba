/*
 * Writes login and purchase analytics events to the Unity log, one line each, tagged
 * "[Analytics]".
 */
using UnityEngine;

namespace Assets.Code.Analytics
{
    /// <summary>
    /// Install and purchase analytics. No analytics service is present, so the events are only
    /// logged.
    /// </summary>
    public class AppsFlyerAnalytics : MonoBehaviour
    {
        public void Login(string playerId, bool registration)
        {
            // The "(registration)" suffix is added only when registration is true.
            Debug.Log("[Analytics] login " + playerId + (registration ? " (registration)" : ""));
        }

        public void LogInitPurchase(string name, string SKU, string category, decimal price, long quantity, string currencyCode)
        {
            // Only the SKU, price and currency code go into the line; name, category and quantity
            // are taken but not written.
            Debug.Log("[Analytics] init purchase " + SKU + " " + price + " " + currencyCode);
        }

        public void LogPurchase(string transactionId, string name, string SKU, string category, decimal price, long quantity, string currencyCode)
        {
            Debug.Log("[Analytics] purchase " + transactionId + " " + SKU + " " + price + " " + currencyCode);
        }
    }
}
