// Stand-in for the Google Analytics v4 plugin component: screens and events are printed with
// Debug.Log instead of being sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    private static GoogleAnalyticsV4 instance;

    public string bundleVersion;

    // Called by the engine when the component comes to life.
    private void Awake()
    {
        instance = this;
    }

    public static GoogleAnalyticsV4 getInstance()
    {
        return instance;
    }

    public void LogScreen(string title)
    {
        Debug.Log("GA screen: " + title);
    }

    public void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("GA event: " + category + "/" + action + "/" + label + "/" + value);
    }
}
