// Stand-in for the Vungle ads plugin: an incentivized advert is always available; showing one
// prints it and raises onAdEndedEvent on a later frame.
using System;

public static class Vungle
{
    public static event Action onAdEndedEvent;

    public static void init(string androidAppId, string iosAppId) { }

    public static bool isAdvertAvailable() { return true; }

    public static void displayIncentivizedAdvert(bool showCloseButton, string user)
    {
        UnityEngine.Debug.Log("[Vungle] incentivized advert shown to " + user);
        UnityEngine.Engine.Later(() =>
        {
            UnityEngine.Debug.Log("[Vungle] advert ended");
            var e = onAdEndedEvent;
            if (e != null) e();
        });
    }
}
