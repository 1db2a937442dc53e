// Stand-in for the game's ad, billing, sharing and analytics SDK (GMGSDK), which no registry
// serves. No ad, store or network is here: interstitials never show, billing always answers
// unpaid, sharing answers false, and a rewarded video plays through. Only a test's own call may
// set ChargePays or VideoPlays.
using System;

public interface IGMGSDKCallback
{
}

public enum PushType
{
    None,
    Interstitial,
    Video,
}

public enum AdPlayResultCode
{
    Success,
    Fail,
}

public static class GMGSDK
{
    /// <summary>What the billing stand-in answers; unpaid unless a test sets it.</summary>
    public static bool ChargePays = false;

    /// <summary>Whether a rewarded video plays through; a test may make it fail.</summary>
    public static bool VideoPlays = true;

    public static event Action<string> OnGotPackageListDataEvent;

    public static IGMGSDKCallback Callback { get; private set; }

    public static void Init(IGMGSDKCallback callback)
    {
        Callback = callback;
    }

    public static void ShareFacebook(Action<bool> onResult, string message)
    {
        onResult(false);
    }

    public static void SendEvent(string name, string data)
    {
        Console.WriteLine("[GMGSDK] event " + name + " " + data);
    }

    public static void ShowAd(int page, Action<bool, PushType, AdPlayResultCode, int> onResult)
    {
        onResult(false, PushType.Interstitial, AdPlayResultCode.Fail, 0);
    }

    public static void ShowVideo(int videoId, Action<bool> onResult)
    {
        onResult(VideoPlays);
    }

    public static void Charge(int chargeId, Action<bool> onResult)
    {
        onResult(ChargePays);
    }

    /// <summary>Puts the stand-in back as it starts; for the host's world reset.</summary>
    public static void Reset()
    {
        ChargePays = false;
        VideoPlays = true;
        Callback = null;
        OnGotPackageListDataEvent = null;
    }
}
