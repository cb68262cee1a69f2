// Stand-ins for the outside services (not rebuilt here): the ad and billing SDK, analytics and the
// rate-the-game prompt. The SDK answers unpaid and has no ad ready; only a test's own call
// (internal, visible to the test assembly alone) may mark a key paid or an ad ready.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Tests")]

public class SDKManager
{
    public enum InterstitialAdsType { InterstitialAd }

    static SDKManager instance = new SDKManager();
    internal HashSet<string> paidKeys = new HashSet<string>();
    internal bool rewardAdReady;

    public static SDKManager Instance() { return instance; }

    public bool isAdmobInterstitialOpen { get { return PlayerPrefs.GetInt("SDK_InterstitialClosed") == 0; } }
    public bool isAdmobBannerOpen { get { return PlayerPrefs.GetInt("SDK_BannerClosed") == 0; } }
    public bool isHouseadOpen { get { return PlayerPrefs.GetInt("SDK_HouseAdClosed") == 0; } }
    public void CloseAdMobeInterstitialAllTheTime() { PlayerPrefs.SetInt("SDK_InterstitialClosed", 1); }
    public void CloseAdMobeBannerAllTheTime() { PlayerPrefs.SetInt("SDK_BannerClosed", 1); }
    public void CloseHouseAdAllTheTime() { PlayerPrefs.SetInt("SDK_HouseAdClosed", 1); }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
        if (isAdmobInterstitialOpen) Debug.Log("[ads] interstitial shows");
    }

    public void FreashSDKComponents()
    {
        Debug.Log("[ads] banner " + (isAdmobBannerOpen ? "on" : "off") + ", house ad " + (isHouseadOpen ? "on" : "off"));
    }

    public bool IsRewardAdReady() { return rewardAdReady; }

    public void WatchRewardAd(SDKComponent component)
    {
        if (!rewardAdReady) { Debug.Log("[ads] no reward ad ready"); return; }
        Debug.Log("[ads] reward ad watched");
        component.OnRewardAdCompleted();
    }

    public void BillItem(SDKComponent component, string key)
    {
        if (!paidKeys.Contains(key)) { Debug.Log("[billing] " + key + " not paid"); return; }
        Debug.Log("[billing] " + key + " paid");
        component.BuySucceeded();
    }

    public bool CheckRestoreItem(string key) { return paidKeys.Contains(key); }
}

public static class AnalyticsEvent
{
    public static void LogEvent(string name) { Debug.Log("[analytics] " + name); }
    public static void LogItemClickEvent(string item) { Debug.Log("[analytics] click " + item); }
    public static void LogItemShowEvent(string item) { Debug.Log("[analytics] show " + item); }
    public static void LogItemSuccessEvent(string item) { Debug.Log("[analytics] success " + item); }
    public static void LogUnlockGameModeClick(string mode, string way) { Debug.Log("[analytics] unlock click " + mode + " " + way); }
    public static void LogUnlockGameModeSuccess(string mode, string way) { Debug.Log("[analytics] unlock success " + mode + " " + way); }
}

public class RatemeLevelHandler
{
    static RatemeLevelHandler instance = new RatemeLevelHandler();
    public static RatemeLevelHandler GetInstance() { return instance; }

    /// <summary>Remembers the level as completed; calls back only the first time.</summary>
    public void CompleteLevel(string levelId, Action onFirstCompletion)
    {
        if (PlayerPrefs.GetInt("Rateme_" + levelId) == 1) return;
        PlayerPrefs.SetInt("Rateme_" + levelId, 1);
        if (onFirstCompletion != null) onFirstCompletion();
    }
}
