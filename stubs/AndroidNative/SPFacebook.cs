// Stand-in for the Android native plug-in's Facebook wrapper: init and login succeed at once,
// an invite completes with the friends the host names (InvitedFriends), a feed post is logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FBResult
{
    public FBResult(bool isSucceeded, string error)
    {
        IsSucceeded = isSucceeded;
        Error = error;
    }

    public bool IsSucceeded { get; private set; }

    public string Error { get; private set; }
}

public class FBAppRequestResult : FBResult
{
    public FBAppRequestResult(bool isSucceeded, string error, List<string> recipients)
        : base(isSucceeded, error)
    {
        Recipients = recipients;
    }

    public List<string> Recipients { get; private set; }
}

public class SPFacebook : SA_Singleton<SPFacebook>
{
    // Host extra: the friend ids the player ticks in the next invite dialog; none means the
    // player closes it.
    public static List<string> InvitedFriends = new List<string>();

    public event Action<FBResult> OnAuthCompleteAction;
    public event Action<FBAppRequestResult> OnAppRequestCompleteAction;

    public bool IsInited { get; private set; }

    public bool IsLoggedIn { get; private set; }

    public void Init()
    {
        IsInited = true;
        Debug.Log("Facebook: initialized");
    }

    public void Login(params string[] scopes)
    {
        if (!IsInited)
        {
            Init();
        }

        IsLoggedIn = true;
        Debug.Log("Facebook: logged in");
        OnAuthCompleteAction?.Invoke(new FBResult(true, null));
    }

    public void SendInvite(string title, string message, string data, string[] to)
    {
        if (!IsLoggedIn)
        {
            OnAppRequestCompleteAction?.Invoke(new FBAppRequestResult(false, "Not logged in", new List<string>()));
            return;
        }

        IEnumerable<string> picked = to != null && to.Length > 0 ? to : InvitedFriends;
        var recipients = picked == null ? new List<string>() : picked.ToList();
        Debug.Log("Facebook invite \"" + title + "\": " + message + " -> " + (recipients.Count == 0 ? "cancelled" : string.Join(", ", recipients)));
        if (recipients.Count == 0)
        {
            OnAppRequestCompleteAction?.Invoke(new FBAppRequestResult(false, "Cancelled", recipients));
            return;
        }

        OnAppRequestCompleteAction?.Invoke(new FBAppRequestResult(true, null, recipients));
    }

    // Logs in first when needed, then posts to the feed.
    public void PostWithAuthCheck(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string actionName, string actionLink, string reference)
    {
        if (!IsLoggedIn)
        {
            Login();
        }

        Debug.Log("Facebook post: " + linkName + " | " + linkCaption + " | " + linkDescription + " | " + link);
    }
}
