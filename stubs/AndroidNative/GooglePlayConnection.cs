// Stand-in for the Android native plug-in's Google Play connection: connecting succeeds at once,
// sets the state to connected and raises the player-connected action.
using System;
using UnityEngine;

public enum GPConnectionState
{
    STATE_DISCONNECTED,
    STATE_CONNECTING,
    STATE_CONNECTED
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static event Action ActionPlayerConnected;

    public static GPConnectionState state { get; private set; }

    public static bool IsConnected
    {
        get { return state == GPConnectionState.STATE_CONNECTED; }
    }

    public void connect()
    {
        if (state == GPConnectionState.STATE_CONNECTED)
        {
            return;
        }

        state = GPConnectionState.STATE_CONNECTING;
        Debug.Log("Google Play: connecting");
        state = GPConnectionState.STATE_CONNECTED;
        Debug.Log("Google Play: player connected");
        ActionPlayerConnected?.Invoke();
    }
}
