/*
 * MonoBehaviour timer that adds Time.deltaTime while started and raises OnTimeout once the elapsed
 * time exceeds Timeout. With StopAfterTimeout set it fires once and stops; otherwise it restarts
 * from zero and fires again each period.
 */
using System;
using UnityEngine;

public class Timer : MonoBehaviour
{
    public float Timeout;
    private float _elapsed;
    public bool StopAfterTimeout = true;

    public event EventHandler OnTimeout;

    public bool IsStarted { get; private set; }
    private void Awake()
    {
        Stop();
    }

    public void Run()
    {
        IsStarted = true;
        _elapsed = 0;
    }

    public void Stop()
    {
        IsStarted = false;
        _elapsed = 0;
    }

    /// <summary>
    /// Keeps _elapsed, but Run resets it to 0, so calling Run after Pause restarts the count rather
    /// than resuming it.
    /// </summary>
    public void Pause()
    {
        IsStarted = false;
    }

    public void ClearHandlers()
    {
        OnTimeout = null;
    }

    private void Update()
    {
        if (IsStarted)
        {
            _elapsed += Time.deltaTime;
            // The check is strictly greater, so a Timeout of 0 fires on the first Update with a
            // positive deltaTime. Resetting to 0 discards any overshoot.
            if (_elapsed > Timeout)
            {
                if (OnTimeout != null)
                {
                    // Sends this timer as the sender and null as the event args.
                    OnTimeout(this, null);
                }
                _elapsed = 0;
                if (StopAfterTimeout)
                {
                    Stop();
                }
            }
        }
    }
}
