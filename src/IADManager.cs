using System;

/// <summary>
/// Ads offered to other modules: providers and banner positions are named by strings.
/// </summary>
public interface IADManager
{
    string[] GetADProviders();

    void ShowInterstitial(string provider);

    void ShowRewardInterstitial(Action onSuccess, string provider);

    string[] GetBannerPositions();

    void ShowBanner(string position, string provider);

    void HideBanner(string provider);

    void ResetIDs();
}
