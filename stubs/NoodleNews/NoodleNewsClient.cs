// Stand-in for the news pop-up service (not its code): a session opens, a pop-up shows only in an open session,
// and the host dismisses it for the user.
using System;
using UnityEngine;

public static class NoodleNewsClient
{
    static bool sessionOpen, showing;

    // The argument says whether the game should mute its audio.
    public static event Action<bool> OnWillShowCreative;
    // The argument says whether the user took the pop-up's positive action.
    public static event Action<bool> OnDidDismissCreative;

    public static void StartSession(string placement)
    {
        sessionOpen = true;
        Debug.Log("[NoodleNews] session opened for " + placement);
    }

    public static void ShowCreative()
    {
        if (!sessionOpen || showing) return;
        showing = true;
        if (OnWillShowCreative != null) OnWillShowCreative(false);
    }

    // The host's call: the user dismissed the pop-up.
    public static void DismissCreative(bool positiveActionTaken)
    {
        if (!showing) return;
        showing = false;
        if (OnDidDismissCreative != null) OnDidDismissCreative(positiveActionTaken);
    }
}
