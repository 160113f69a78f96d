// Stand-in for the Android native plug-in's Google Analytics tracker: each view and event is
// logged.
using UnityEngine;

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
    public void StartTracking()
    {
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
        Debug.Log("Analytics: " + hit);
    }
}
