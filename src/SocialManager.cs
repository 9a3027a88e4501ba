using System;
using Com.Dorvoro.Roommultiplayer.Messages;
using UnityEngine;

/// <summary>
/// Sign-in with the platform's game service, linking it to the player's account. No such service
/// is present, so the player is never signed in and no account conflict is ever reported.
/// </summary>
public class SocialManager : Singleton<SocialManager>
{
    /// <summary>
    /// Set during a match so that a conflict found then does not interrupt it.
    /// </summary>
    public bool HideConflictPopup;

    public bool Authenticated
    {
        get { return false; }
    }

    /// <summary>
    /// onAccountConflict would get the other account when the signed-in service is linked to one;
    /// with no service it is never called.
    /// </summary>
    public void Init(Action<LinkedAccountInfoResponse> onAccountConflict)
    {
        AuthenticateSocial(true, false);
    }

    public void DoConnectSocial()
    {
        AuthenticateSocial(false, true);
    }

    public void AuthenticateSocial(bool silent, bool force)
    {
        Debug.Log("[Social] no sign-in service, not signed in");
    }

    public void SignOut()
    {
        Debug.Log("[Social] not signed in");
    }
}
