// Stand-in for the Google Analytics V4 plug-in: there is no analytics service, each call only logs a line.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void StartSession() { Debug.Log("GoogleAnalyticsV4: session started"); }
    public void StopSession() { Debug.Log("GoogleAnalyticsV4: session stopped"); }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("GoogleAnalyticsV4: event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }
}
