// Stand-in for the Chartboost SDK: serves no ads; initialised with a non-empty app ID and signature, it caches the Default interstitial.
using System;
using UnityEngine;

namespace ChartboostSDK;

public class CBLocation
{
    public static readonly CBLocation Default = new CBLocation();

    public override string ToString() { return "Default"; }
}

public static class Chartboost
{
    static bool initialized, cached; // only the Default location exists here
    public static event Action<CBLocation> didCloseInterstitial;

    public static void CreateWithAppId(string appId, string appSignature)
    {
        initialized = appId != "" && appSignature != "";
        cached = false;
        cacheInterstitial(CBLocation.Default);
    }

    public static bool isInitialized() { return initialized; }

    public static bool hasInterstitial(CBLocation location) { return cached; }

    public static void cacheInterstitial(CBLocation location)
    {
        if (initialized && !cached) Debug.Log("Chartboost caches an interstitial at " + location);
        cached = initialized;
    }

    public static void showInterstitial(CBLocation location)
    {
        if (!cached) return;
        cached = false;
        Debug.Log("Chartboost shows an interstitial at " + location);
        didCloseInterstitial?.Invoke(location); // the viewer closes it at once
    }
}
