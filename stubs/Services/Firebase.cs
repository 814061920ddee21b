// Stand-in for the Firebase Analytics SDK (Firebase.Analytics): each logged event is printed as
// one Debug.Log line instead of being sent.
using System;
using System.Globalization;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        /// <summary>
        /// The stub keeps only a "name=value" text for the log line, while the real Parameter keeps
        /// the name and typed value to send.
        /// </summary>
        internal readonly string text;

        public Parameter(string name, string value)
        {
            text = name + "=" + value;
        }

        public Parameter(string name, double value)
        {
            text = name + "=" + value.ToString(CultureInfo.InvariantCulture);
        }
    }

    public static class FirebaseAnalytics
    {
        public const string EventLogin = "login";
        public const string EventEcommercePurchase = "ecommerce_purchase";
        public const string ParameterCurrency = "currency";
        public const string ParameterValue = "value";

        public static void LogEvent(string name)
        {
            Debug.Log("Firebase event: " + name);
        }

        public static void LogEvent(string name, string parameterName, double parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            string[] texts = new string[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                texts[i] = parameters[i].text;
            }
            Debug.Log("Firebase event: " + name + " (" + String.Join(", ", texts) + ")");
        }
    }
}
