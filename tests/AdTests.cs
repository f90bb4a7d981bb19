using System;
using DockStation;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdTests : SceneTest
{
    [Fact]
    public void InterstitialShownByNameAndDefaultAndNotForUnknownName()
    {
        IADManager ads = MakeAdController(Config);
        // Drops what building the controller printed, so each check below sees only the output of
        // the call just before it.
        TakePrinted();
        ads.ShowInterstitial("unity");
        Assert.Contains("Unity Ads: interstitial shown.", TakePrinted());
        ads.ShowInterstitial("admob");
        Assert.Contains("AdMob: interstitial shown.", TakePrinted());
        // The name "default" is expected to go to AdMob, as naming it does, while an unknown name
        // shows nothing at all.
        ads.ShowInterstitial("default");
        Assert.Contains("AdMob: interstitial shown.", TakePrinted());
        ads.ShowInterstitial("elsewhere");
        Assert.DoesNotContain("shown", TakePrinted());
    }

    [Fact]
    public void RandomInterstitialNeverPicksAZeroPriority()
    {
        MAdController controller = MakeAdController(Config);
        IADManager ads = controller;
        // The priorities are unsigned, hence 0u. With AdMob at zero a random pick can only land on
        // Unity Ads, and the swap below leaves only AdMob, so neither outcome depends on the draw.
        Serialize(controller, "priorityAdMob", 0u);
        TakePrinted();
        ads.ShowInterstitial("random");
        Assert.Contains("Unity Ads: interstitial shown.", TakePrinted());

        Serialize(controller, "priorityAdMob", 1u);
        Serialize(controller, "priorityUnityAD", 0u);
        ads.ShowInterstitial("random");
        Assert.Contains("AdMob: interstitial shown.", TakePrinted());
    }

    [Fact]
    public void RewardOnFinishedUnityAdOrAdMobCloseAndNoneForUnknownName()
    {
        IADManager ads = MakeAdController(Config);
        int rewards = 0;
        ads.ShowRewardInterstitial(() => rewards++, "unity");
        Assert.Equal(1, rewards);
        ads.ShowRewardInterstitial(() => rewards++, "admob");
        Assert.Equal(2, rewards);
        ads.ShowRewardInterstitial(() => rewards++, "elsewhere");
        Assert.Equal(2, rewards);
    }

    [Fact]
    public void SkippedUnityAdGivesNoRewardUntilAFinishedOne()
    {
        IADManager ads = MakeAdController(Config);
        int rewards = 0;
        // showResult is static and outlives the test, so it is set back to Finished before the
        // check that expects a reward.
        Advertisement.showResult = ShowResult.Skipped;
        ads.ShowRewardInterstitial(() => rewards++, "unity");
        Assert.Equal(0, rewards);
        Advertisement.showResult = ShowResult.Finished;
        ads.ShowRewardInterstitial(() => rewards++, "unity");
        Assert.Equal(1, rewards);
    }

    [Fact]
    public void BannerShownAtNamedOrDefaultPositionAndHidden()
    {
        IADManager ads = MakeAdController(Config);
        Assert.Equal(new[] { "admob", "unity" }, ads.GetADProviders());
        Assert.Equal(new[] { "Top", "Bottom", "TopLeft", "TopRight", "BottomLeft", "BottomRight" }, ads.GetBannerPositions());
        TakePrinted();

        ads.ShowBanner("BottomRight", "admob");
        Assert.Contains($"banner \"defaultBanner\" shown at position {admob.AdPosition.BOTTOM_RIGHT}.", TakePrinted());
        // With "default" for both arguments, the banner is expected from AdMob at Config's default
        // position, Top, which maps to TOP_CENTER.
        ads.ShowBanner("default", "default");
        Assert.Contains($"banner \"defaultBanner\" shown at position {admob.AdPosition.TOP_CENTER}.", TakePrinted());
        ads.HideBanner("admob");
        Assert.Contains("banner \"defaultBanner\" removed.", TakePrinted());
        // A Unity banner is not offered, so the controller is expected to print a message instead
        // of showing one.
        ads.ShowBanner("default", "unity");
        Assert.Contains("There is no banner from UnityAD", TakePrinted());
    }

    [Fact]
    public void TimerShowsTheNextInterstitialAfterTheFrequency()
    {
        MAdController controller = MakeAdController(Config);
        ((IADManager)controller).ShowInterstitial("admob");
        TakePrinted();
        // Config sets a frequency of 10 seconds. One 6-second frame stays below it, and 6 more, 12
        // in all, pass it. The timed ad comes from Unity Ads because Config turns
        // isShowUnityAdInTimer on.
        Frame(controller, 6);
        Assert.DoesNotContain("shown", TakePrinted());
        Frame(controller, 6);
        Assert.Contains("Unity Ads: interstitial shown.", TakePrinted());
        // A single 11-second frame passes the 10-second frequency again.
        Frame(controller, 11);
        Assert.Contains("Unity Ads: interstitial shown.", TakePrinted());
    }

    [Fact]
    public void FrequencyOfZeroTurnsTheTimerOff()
    {
        // The same settings with a frequency of 0: even a 1000-second frame is expected to show
        // nothing.
        MAdController controller = MakeAdController(Config.Replace("FREQUENCY=10", "FREQUENCY=0"));
        ((IADManager)controller).ShowInterstitial("admob");
        TakePrinted();
        Frame(controller, 1000);
        Assert.DoesNotContain("shown", TakePrinted());
    }

    [Fact]
    public void ListedTestDeviceTurnsOnTestModeAndTestIds()
    {
        MAdController controller = MakeAdController(Config + "AD_TEST_IMEI_NUMBERS=000|" + Environment.MachineName + "\n");
        Assert.True(controller.isTest);
        Assert.Contains("AdMob: banner ID \"ca-app-pub-3940256099942544/6300978111\", interstitial ID \"ca-app-pub-3940256099942544/1033173712\".", Printed);
        Assert.Contains("AdMob: test mode on.", Printed);
    }

    [Fact]
    public void InTheEditorAdsStartWithoutTestMode()
    {
        Application.platform = RuntimePlatform.WindowsEditor;
        MAdController controller = MakeAdController(Config + "AD_TEST_IMEI_NUMBERS=" + Environment.MachineName + "\n");
        Assert.False(controller.isTest);
        Assert.Contains("AdMob: test mode off.", Printed);
        Assert.Contains("isInitialized: True", Printed);
    }

    [Fact]
    public void ResetIdsClearsTheIdsOfAnUnlistedDevice()
    {
        // With start: false, Start only runs when sent below, so ResetIDs acts before the IDs are
        // used. The entry 000 does not match this machine.
        MAdController controller = MakeAdController(Config + "AD_TEST_IMEI_NUMBERS=000\n", start: false);
        ((IADManager)controller).ResetIDs();
        controller.gameObject.SendMessage("Start");
        Assert.False(controller.isTest);
        Assert.Contains("AdMob: banner ID \"\", interstitial ID \"\".", Printed);
    }

    [Fact]
    public void UpdateParametersWritesTheSettingsIntoTheController()
    {
        MAdController controller = MakeAdController(Config + "AD_TEST_IMEI_NUMBERS=a|b\n", start: false);
        // With start: false only UpdateParameters has run, writing the settings into fields by
        // their serialized paths. Private fields are read back through Serialized.
        Assert.Equal(new[] { "a", "b" }, controller.testDevicesIMEIs);
        Assert.Equal("banner-id", Serialized(controller, "idBaner"));
        Assert.Equal("interstitial-id", Serialized(controller, "idInterstitial"));
        Assert.Equal(10f, Serialized(controller, "showAdTime"));
        Assert.Equal(true, Serialized(controller, "isShowUnityAdInTimer"));
        Assert.Equal(MAdController.AdPosition.Top, Serialized(controller, "defaultBannerPosition"));
    }

    [Fact]
    public void MissingSettingsFileGivesTheDefaults()
    {
        // A null settings text means there is no settings file, so each parameter is expected to
        // fall back to its default.
        MAdController controller = MakeAdController(null, start: false);
        Assert.Equal(new[] { "" }, controller.testDevicesIMEIs);
        Assert.Equal("", Serialized(controller, "idBaner"));
        Assert.Equal(false, Serialized(controller, "isShowUnityAdInTimer"));
        Assert.Equal(MAdController.AdPosition.Bottom, Serialized(controller, "defaultBannerPosition"));
    }

    [Fact]
    public void ProviderShowsDefaultBannerAtLaunchAndAds()
    {
        MakeAdController(Config);
        MADProvider provider = Make("ADProvider").AddComponent<MADProvider>();
        TakePrinted();
        // With the controller present, Start is expected to show the default banner at Top, that
        // is TOP_CENTER.
        provider.gameObject.SendMessage("Start");
        Assert.Contains($"banner \"defaultBanner\" shown at position {admob.AdPosition.TOP_CENTER}.", TakePrinted());
        provider.ShowAD();
        Assert.Contains("interstitial shown.", TakePrinted());
        int rewards = 0;
        provider.ShowRewardedAD(() => rewards++);
        Assert.Equal(1, rewards);
    }

    [Fact]
    public void ProviderWithoutAdManagerSkipsEveryCall()
    {
        // No controller is made, so the provider has no IADManager to use. No call may show an ad
        // or give a reward.
        MADProvider provider = Make("ADProvider").AddComponent<MADProvider>();
        provider.gameObject.SendMessage("Start");
        int rewards = 0;
        provider.ShowAD();
        provider.ShowRewardedAD(() => rewards++);
        Assert.Equal(0, rewards);
        Assert.DoesNotContain("shown", Printed);
    }

    [Fact]
    public void DirectiveReachesTheLiveProviderAndNotADestroyedOne()
    {
        GameObject obj = Make("ADProvider");
        obj.AddComponent<MADProvider>();
        Core.SendDirective("LoadingStart");
        Assert.Contains("[MADProvider] LOADING STARTED", TakePrinted());
        // Destroy marks the provider destroyed along with its object. Core.SendDirective then
        // skips it, because a destroyed module compares equal to null.
        UnityEngine.Object.Destroy(obj);
        Core.SendDirective("LoadingStart");
        Assert.DoesNotContain("LOADING STARTED", TakePrinted());
    }

    [Fact]
    public void SecondAdControllerIsDestroyed()
    {
        MAdController first = MakeAdController(Config);
        MAdController second = MakeAdController(Config);
        // This uses the stub's Unity-style ==: the duplicate is expected to be destroyed and so to
        // equal null, while FindObjectOfType still finds the first controller.
        Assert.True(second == null);
        Assert.Same(first, UnityEngine.Object.FindObjectOfType<MAdController>());
    }

    private static void Frame(MAdController controller, float seconds)
    {
        // The delta is set before Update is sent, so one call counts as a frame of that many
        // seconds.
        Time.unscaledDeltaTime = seconds;
        controller.gameObject.SendMessage("Update");
    }
}
