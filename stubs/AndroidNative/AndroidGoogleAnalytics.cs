// Stand-in for the Android native plug-in's Google Analytics tracker: each view and event is
// logged and kept in a list.
using System.Collections.Generic;
using UnityEngine;

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
    private static readonly List<string> SentHits = new List<string>();

    public static IReadOnlyList<string> Hits
    {
        get { return SentHits; }
    }

    public bool IsTracking { get; private set; }

    public void StartTracking()
    {
        IsTracking = true;
        Debug.Log("Analytics: tracking started");
    }

    public void SendView(string viewName)
    {
        Send("View " + viewName);
    }

    public void SendEvent(string category, string action, string label)
    {
        Send("Event " + category + "/" + action + "/" + label);
    }

    public void SendEvent(string category, string action, string label, long value)
    {
        Send("Event " + category + "/" + action + "/" + label + " = " + value);
    }

    private void Send(string hit)
    {
        SentHits.Add(hit);
        Debug.Log("Analytics: " + hit);
    }
}
