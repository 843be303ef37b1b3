/*
 * A persistent singleton starts Unity Monetization and Chartboost, then routes ad requests.
 * ShowInterstitial prefers a cached Chartboost interstitial and falls back to the Unity video
 * placement, while banners wait in a polling coroutine. Rewarded video stores the requested reward
 * in fields, and the finish callback passes them to subscribers only for a finished view. A
 * RemoveAds preference of "true" blocks both interstitial paths but not banners or rewarded video.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Monetization;
using UnityEngine.UI;
using System.Collections;
using System;
using ChartboostSDK;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    public bool isPlayerPrefsDelete;
    public string UnityGameId = string.Empty;
    private string bannerPlacement = "banner";
    private string interstitialPlacementId = "video";
    private string placementId = "rewardedVideo";
   bool ageGate;
    public bool testMode;

 
    [Space(10)] [Header("Chartboost")] public string chartboostAppID = "YOUR_CHARTBOOST_APP_ID";
    public  string chartboostAppSignature= "YOUR_CHARTBOOST_APP_SIGNATURE";
    bool autocache = true;

    RewardVideoResults _rewardVideoResults;
    RewardType _rewardType;
    int _rewardValue;


    private void Awake()
    {
      
        // The first instance becomes Instance and survives scene loads. Later copies destroy their
        // GameObject, but Destroy is deferred to the end of the frame, so the PlayerPrefs check
        // below still runs for them.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
            Destroy(gameObject);
        // When enabled, this wipes every saved preference on each launch, including the RemoveAds
        // flag that the interstitial paths read.
        if (isPlayerPrefsDelete == true)
        {
            PlayerPrefs.DeleteAll();
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        Monetization.Initialize(UnityGameId, testMode);

        StartChartboost();
    }
    /// <summary>
    /// Showing UnityAds banner
    /// </summary>
    public void ShowBanner()
    {
        StartCoroutine(ShowBannerWhenReady());
    }
    IEnumerator ShowBannerWhenReady()
    {
        // Polls twice a second until the placement reports ready. Each ShowBanner call starts its
        // own coroutine, so repeated calls each wait and then call Show.
        while (!Advertisement.IsReady(bannerPlacement))
        {
            yield return new WaitForSeconds(0.5f);
        }
        Advertisement.Banner.SetPosition(BannerPosition.BOTTOM_CENTER);
        Advertisement.Banner.Show(bannerPlacement);
    }


    public void HideBanner()
    {
        Advertisement.Banner.Hide();
    }

    /// <summary>
    /// Showing UnityAds Interstitial
    /// </summary>
    public void ShowUnityInterstitial()
    {
        ShowAdWhenReady();
    }

    void ShowAdWhenReady()
    {
        // When the placement is not ready or ads are removed, the call returns without showing
        // anything or queueing a later attempt.
        if (!Monetization.IsReady(interstitialPlacementId) || PlayerPrefs.GetString("RemoveAds").Equals("true"))
        {
            return;
        }

        // The cast yields null when the content is not show-ad content, and then nothing is shown.
        ShowAdPlacementContent ad = Monetization.GetPlacementContent(interstitialPlacementId) as ShowAdPlacementContent;

        if (ad != null)
        {
            ad.Show();
        }
    }


    #region RewardedVideo
    public event OnRewardedVideo OnRewardedVideoCallBack;
    public delegate void OnRewardedVideo(RewardVideoResults _result, RewardType _rewardType, int _valueOfReward);

    public bool HasRewardedVideo()
    {
        return Monetization.IsReady(placementId);
    }


    public void ShowRewardedVideo(RewardType rewardType, int rewardAmount)
    {
        // These are kept in fields because the finish callback receives only the ShowResult. A new
        // call made before the previous video finishes overwrites them.
        _rewardType = rewardType;
        _rewardValue = rewardAmount;

        ShowAdCallbacks options = new ShowAdCallbacks();
        options.finishCallback = HandleShowResult;

        // No readiness or RemoveAds check happens here; callers check HasRewardedVideo first, as
        // RewardedVideoTest does.
        ShowAdPlacementContent ad = Monetization.GetPlacementContent(placementId) as ShowAdPlacementContent;
        ad.Show(options);
    }


    void HandleShowResult(UnityEngine.Monetization.ShowResult result)
    {
        // Only a finished view raises the event, and only when a handler is subscribed; skipped
        // and failed results just log.
        if (result == UnityEngine.Monetization.ShowResult.Finished)
        {

            if (OnRewardedVideoCallBack != null)
            {
                _rewardVideoResults = RewardVideoResults.Completed;
                OnRewardedVideoCallBack(_rewardVideoResults, _rewardType, _rewardValue);
            }
        }
        else if (result == UnityEngine.Monetization.ShowResult.Skipped)
        {
            Debug.LogWarning("The player skipped the video - DO NOT REWARD!");
        }
        else if (result == UnityEngine.Monetization.ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }

    #endregion





    #region Chartboost

    void StartChartboost()
    {
        Chartboost.CreateWithAppId(chartboostAppID, chartboostAppSignature);
        // Each closed interstitial triggers caching of the next one for the default location.
        Chartboost.didCloseInterstitial += ClosedChartboostInterstitials;
    }

    bool hasChartBoostAds_Interstitial()
    {
        // Reports false until the SDK is initialized, which sends ShowInterstitial to the Unity
        // path.
        if (!Chartboost.isInitialized())
        {
            return false;
        }

        return Chartboost.hasInterstitial(CBLocation.Default);
    }

    public void ShowChartBoost_Interstitial()
    {
        if (!Chartboost.isInitialized())
        {
            return;
        }

        if (PlayerPrefs.GetString("RemoveAds").Equals("true"))
        {

            return;
        }
        Chartboost.showInterstitial(CBLocation.Default);

    }

    void ClosedChartboostInterstitials(CBLocation location)
    {
        print("ClosedChartboostInterstitials");
        Chartboost.cacheInterstitial(CBLocation.Default);

    }





    #endregion


    #region Interstitial
    public void ShowInterstitial()
    {
        // Chartboost wins when it has a cached interstitial; otherwise the Unity video placement
        // is tried. Both paths return early when RemoveAds is "true", so neither falls through to
        // the other.
        if (hasChartBoostAds_Interstitial())
        {
            ShowChartBoost_Interstitial();
        }

        else
        {
            ShowUnityInterstitial();
        }
    }
    #endregion
}
