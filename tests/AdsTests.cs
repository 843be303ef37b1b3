/*
 * Runs the example's scenes through Program and Engine and checks the ads, loading and watch-video
 * code against the stub SDKs by counting lines in the captured console output. The constructor
 * sends Console to a fresh StringWriter and clears Engine's lists, the AdsManager singleton and
 * PlayerPrefs, since xUnit makes a new instance for each test.
 */
using System;
using System.IO;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Monetization;
using Xunit;

// One class, as the tests share the engine's and the SDKs' static state.
public class AdsTests
{
    readonly StringWriter log = new StringWriter();

    public AdsTests()
    {
        Console.SetOut(log);
        Engine.Reset();
        AdsManager.Instance = null;
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Splitting on the text yields one piece more than it has occurrences: "a b a" split on "a"
    /// gives three pieces, so Count returns 2.
    /// </summary>
    int Count(string text) { return log.ToString().Split(text).Length - 1; }

    [Fact]
    public void StartKeepsTheFirstAdsManagerAndALaterCopyDestroysItself()
    {
        Program.Start(new[] { "1234567" });
        AdsManager first = AdsManager.Instance;
        AdsManager copy = Program.BuildScene();
        copy.isPlayerPrefsDelete = true;
        PlayerPrefs.SetString("RemoveAds", "true");
        Engine.Frame();
        Assert.Same(first, AdsManager.Instance);
        Assert.False(copy);
        // Two managers existed, yet the game ID must reach Unity Ads only once.
        Assert.Equal(1, Count("Unity Ads initialised with game ID \"1234567\""));
        Assert.True(Monetization.IsReady("video") && Chartboost.isInitialized());
        Assert.Equal("", PlayerPrefs.GetString("RemoveAds"));
    }

    [Fact]
    public void BannerWaitsForItsPlacementThenShowsAtTheBottomCentre()
    {
        Program.Start(new string[0]);
        AdsManager.Instance.ShowBanner();
        Engine.Run(1);
        Assert.Equal(0, Count("banner"));
        Monetization.Initialize("1234567", false);
        Engine.Run(0.5f);
        Assert.Equal(1, Count("Unity Ads shows banner at BOTTOM_CENTER"));
        AdsManager.Instance.HideBanner();
        Assert.Equal(1, Count("hides the banner"));
    }

    [Theory]
    [InlineData("1234567", "app", "signature", "", "Chartboost shows")]
    [InlineData("1234567", "", "", "", "Unity Ads shows video")]
    [InlineData("1234567", "app", "signature", "true", null)]
    [InlineData("1234567", "", "", "true", null)]
    [InlineData("", "", "", "", null)]
    public void InterstitialGoesToChartboostFirstThenToUnity(string gameId, string appId, string signature, string removeAds, string shown)
    {
        Program.Start(new[] { gameId, appId, signature });
        PlayerPrefs.SetString("RemoveAds", removeAds);
        AdsManager.Instance.ShowInterstitial();
        // " shows " matches both SDKs' show lines, so no row may show an ad from each.
        Assert.Equal(shown == null ? 0 : 1, Count(" shows "));
        if (shown != null) Assert.Equal(1, Count(shown));
        // Even in the first row, where the cached interstitial was just shown, one must be cached
        // again whenever an app ID was given.
        Assert.Equal(appId != "", Chartboost.hasInterstitial(CBLocation.Default));
    }

    [Theory]
    [InlineData(ShowResult.Finished, "Completed Cash 200")]
    [InlineData(ShowResult.Skipped, "Warning: The player skipped the video - DO NOT REWARD!")]
    [InlineData(ShowResult.Failed, "Error: Video failed to show")]
    public void OnlyAFinishedRewardedVideoRaisesTheCallback(ShowResult result, string seen)
    {
        Program.Start(new[] { "1234567" });
        ShowAdPlacementContent.result = result;
        AdsManager.Instance.OnRewardedVideoCallBack += (_result, type, amount) => Console.WriteLine(_result + " " + type + " " + amount);
        Assert.True(AdsManager.Instance.HasRewardedVideo());
        AdsManager.Instance.ShowRewardedVideo(RewardType.Cash, 200);
        // Restored before the asserts, as the static result would otherwise carry into later tests
        // if an assert failed.
        ShowAdPlacementContent.result = ShowResult.Finished;
        Assert.Equal(1, Count(seen));
        Assert.Equal(result == ShowResult.Finished ? 1 : 0, Count("Completed"));
    }

    [Fact]
    public void WatchVideoButtonRewardsOrShowsTheNoticeForThreeSeconds()
    {
        Program.Start(new string[0]);
        Program.WatchVideo.watchVideoOnClick();
        // Start already ran one frame, so the click is at game time 0.1; these 29 frames reach 3.0
        // and the next frame 3.1, three seconds after the click.
        Engine.Run(2.9f);
        Assert.Equal(0, Count("NoVideoEffect hidden"));
        Engine.Frame();
        Assert.Equal(1, Count("NoVideoEffect shown"));
        Assert.Equal(1, Count("NoVideoEffect hidden"));
        Monetization.Initialize("1234567", false);
        Program.WatchVideo.watchVideoOnClick();
        Assert.Equal(1, Count("Unity Ads shows rewardedVideo" + Environment.NewLine + "Reward complete"));
    }

    [Theory]
    [InlineData("Gameplay", "Gameplay", 1)]
    [InlineData(1, "Gameplay", 1)]
    [InlineData("Menu", "Menu", 0)]
    public void LoadingFillsTheBarAndActivatesTheSceneAtNinetyPercent(object scene, string loaded, int interstitials)
    {
        Program.Start(new[] { "1234567" });
        AdsManager first = AdsManager.Instance;
        Loading loading = Program.Loader;
        if (scene is int index) loading.LoadScene(index);
        else loading.LoadScene((string)scene);
        // Engine adds 0.1 to progress each frame, so nine frames bring it to the 0.9 it holds at.
        Engine.Run(0.9f);
        Assert.Equal("90 %", loading.LoadingPercentage.text);
        Assert.Equal(0.9f, loading.LoadingFiller.fillAmount);
        Assert.Equal(0, Count("Loaded scene"));
        // The interstitial must appear right after the bar logs 50 %, and only for Gameplay.
        Assert.Equal(interstitials, Count("50 %" + Environment.NewLine + "Chartboost shows"));
        // This frame activates the scene: the Loading object goes, while the first AdsManager
        // stays and the rebuilt one must not initialise Unity Ads again.
        Engine.Frame();
        Assert.Equal(1, Count("Loaded scene " + loaded));
        Assert.False(loading);
        Assert.Same(first, AdsManager.Instance);
        Assert.True(first);
        Assert.Equal(1, Count("Unity Ads initialised"));
        Assert.Equal(interstitials, Count("Chartboost shows"));
    }
}
