// Stand-in for the Facebook SDK (Facebook.Unity): Init succeeds at once and app events are
// printed with Debug.Log instead of being sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Action onInitComplete)
        {
            IsInitialized = true;
            Debug.Log("Facebook: initialized");
            onInitComplete();
        }

        public static void ActivateApp()
        {
            Debug.Log("Facebook: app activated");
        }

        public static void LogPurchase(float amount, string currency, Dictionary<string, object> parameters)
        {
            List<string> texts = new List<string>();
            foreach (KeyValuePair<string, object> pair in parameters)
            {
                texts.Add(pair.Key + "=" + pair.Value);
            }
            Debug.Log("Facebook purchase: " + amount.ToString(CultureInfo.InvariantCulture) + " " + currency + " (" + String.Join(", ", texts) + ")");
        }
    }
}
