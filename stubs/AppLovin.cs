// Stand-in for the AppLovin SDK's rewarded video (the SDK cannot be had here). No video is fetched
// or played: one is ready after a load while the network is reachable, and showing it counts as
// watched to the end. Events reach the listener object as the SDK sends them, by name.
using UnityEngine;

public static class AppLovin
{
    static string listenerName;
    static bool videoReady;

    public static void InitializeSdk()
    {
    }

    public static void SetUnityAdListener(string gameObjectName)
    {
        listenerName = gameObjectName;
    }

    public static void LoadRewardedInterstitial()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            videoReady = true;
            Send("LOADEDREWARDED");
        }
        else
        {
            Send("LOADREWARDEDFAILED");
        }
    }

    public static bool IsIncentInterstitialReady()
    {
        return videoReady;
    }

    public static void ShowRewardedInterstitial()
    {
        if (!videoReady)
        {
            return;
        }
        videoReady = false;
        Debug.Log("[ad] rewarded video shown");
        Send("REWARDAPPROVEDINFO");
        Send("HIDDENREWARDED");
    }

    static void Send(string ev)
    {
        GameObject listener = GameObject.Find(listenerName);
        if (listener != null)
        {
            listener.SendMessage("onAppLovinEventReceived", ev);
        }
    }
}
