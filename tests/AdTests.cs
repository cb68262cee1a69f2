/*
 * Checks ad and purchase flows by driving the game through text commands passed to Run, such as
 * "call Type.Method" and "wait seconds", and then asserting on shown objects, texts, prefs, money
 * and the captured log. Ad readiness and successful purchases are simulated by setting
 * SDKManager.Instance().rewardAdReady or adding product keys to paidKeys before the command that
 * needs them. Checks that depend on timed steps run only after a "wait".
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdTests : GameTest
{
    [Fact]
    public void UnpaidStoreAndNoAdUnlockNothing()
    {
        Run("call Cover.OnWatchAdUnlockMode", "call Cover.OnrealMoneyBy",
            "call UnlockXModePanel.OnWatchAdUnlockMode", "call UnlockXModePanel.OnrealMoneyBy");
        // The three commands are joined with ||, so each must return false for the assertion to
        // pass.
        Assert.False(Host.Run("call Cover.BuySucceeded") || Host.Run("call Cover.UnlockFreeMode")
            || Host.Run("call PlayerPrefs.SetInt FreeModeIsUnLock 1"));
        Assert.False(ModeInfo.GetSington().UnlockFreeMode() || ModeInfo.GetSington().UnlockXMode());
        // The click is logged with its method (watch ad for Free Mode, dollar for X Mode) even
        // though nothing unlocked.
        Assert.Contains("[analytics] unlock click Free Mode ByWatch Ad", log.ToString());
        Assert.Contains("[analytics] unlock click X Mode ByDollar", log.ToString());
    }

    [Fact]
    public void WatchedAdUnlocksFreeModeAndPaidKeyUnlocksXMode()
    {
        Run("call Cover.FreeRunSelected");
        // The ad must be marked ready before the click; otherwise the watch-ad path unlocks
        // nothing, as the first test shows.
        SDKManager.Instance().rewardAdReady = true;
        Run("call Cover.OnWatchAdUnlockMode");
        Assert.True(ModeInfo.GetSington().UnlockFreeMode());
        Assert.False(Shown("FreeModeLock"));
        Assert.Equal("Free Run Unlocked", TextOf("Describle"));
        Run("call Cover.MissionSelected");
        // The "xmode_unlock" key makes the store purchase succeed, whereas the previous steps used
        // the ad path for Free Mode.
        SDKManager.Instance().paidKeys.Add("xmode_unlock");
        Run("call UnlockXModePanel.OnrealMoneyBy");
        Assert.False(Shown("XModeLock"));
        Assert.Equal("X Mode Unlocked", TextOf("Describle"));
        Assert.Contains("[analytics] unlock success X Mode ByDollar", log.ToString());
    }

    [Fact]
    public void RemoveAdDialogOpensOnceUnderFWindowAndCloses()
    {
        // Opening twice must still leave exactly one RemoveAdPanel, parented under FWindow.
        Run("call PurchaseRemoveAd.OnRemovePanelOpen", "call PurchaseRemoveAd.OnRemovePanelOpen");
        RemoveAdPanel[] panels = Resources.FindObjectsOfTypeAll<RemoveAdPanel>();
        Assert.Single(panels);
        Assert.Equal("FWindow", panels[0].transform.parent.name);
        Assert.True(Shown("MaskInGarage") && !Shown("MaskInGame"));
        // Without a "remove_ads" key the purchase fails, so closing destroys the panel and money
        // stays at 0.
        Run("call RemoveAdPanel.OnrealMoneyBy", "call RemoveAdPanel.Close");
        Assert.Empty(Resources.FindObjectsOfTypeAll<RemoveAdPanel>());
        Assert.Equal(0, User.money);
    }

    [Fact]
    public void PaidRemoveAdTurnsAdsOffRewardsAndShowsTip()
    {
        SDKManager.Instance().paidKeys.Add("remove_ads");
        Run("call PurchaseRemoveAd.OnRemovePanelOpen", "call RemoveAdPanel.OnrealMoneyBy");
        Assert.False(SDKManager.Instance().isAdmobInterstitialOpen || SDKManager.Instance().isAdmobBannerOpen || SDKManager.Instance().isHouseadOpen);
        Assert.Equal(60000, User.money);
        Assert.False(Shown("RemoveAdButton") || Shown("RemoveAdDialog"));
        Assert.Equal("Thank you for your first purchase!", TextOf("InfoWindowText"));
        Assert.False(Shown("RemoveAdTipPanel"));
        // The tip panel is absent right after the purchase and appears only after the 0.5 second
        // wait.
        Run("wait 0.5");
        Assert.True(Shown("RemoveAdTipPanel"));
        // Clearing the log limits the check below to entries made after the purchase.
        log.GetStringBuilder().Clear();
        Run("call Cover.OnXModeEnter", "call Garage.OnPlay");
        Assert.DoesNotContain("interstitial", log.ToString());
    }

    [Fact]
    public void RemoveAdDialogInGameUsesTheGameMaskAndGameShowsInterstitials()
    {
        Run("call Cover.CareerSelected", "call Cover.PlayButtonClicked");
        Assert.Contains("[ads] interstitial shows", log.ToString());
        Run("call CarParkGameRule.ShowPause", "call PurchaseRemoveAd.OnRemovePanelOpen");
        Assert.True(Shown("MaskInGame") && !Shown("MaskInGarage"));
    }

    [Fact]
    public void RestoredCarUnlocksItAndLaterGiftsOnly()
    {
        // car2 starts locked; the two paid keys take effect on the next Load of Cover.
        Assert.False(new GameDataEditor.GDECarData("car2").isunlcok);
        SDKManager.Instance().paidKeys.Add("bus_car2");
        SDKManager.Instance().paidKeys.Add("scene_harbour");
        Load("Cover");
        Assert.True(new GameDataEditor.GDECarData("car2").isunlcok);
        Assert.True(new GameDataEditor.GDECarData("car3").isunlcok);
        Assert.False(new GameDataEditor.GDECarData("car9").isunlcok);
        // The scene stays locked after loading until RestorePurchase runs with useSceneData true.
        Assert.False(new GameDataEditor.GDESceneDataData("Harbour").isunlcok);
        RestorePurchaseCheck check = Get<RestorePurchaseCheck>();
        check.useCarData = false;
        check.useSceneData = true;
        check.RestorePurchase();
        Assert.True(new GameDataEditor.GDESceneDataData("Harbour").isunlcok);
    }

    [Fact]
    public void WatchAdButtonFollowsAdReadiness()
    {
        Run("call Cover.FreeRunSelected");
        RewardWatchAdButtonItem item = Get<RewardWatchAdButtonItem>();
        int noAd = 0, finished = 0;
        // The counters are wired through the actions before any click, so each test step can be
        // counted.
        item.noAvailableAction = () => noAd++;
        item.finishWatchAdAction = () => finished++;
        Assert.True(Shown("AdNotAvailable") && !Shown("AdAvailable"));
        Assert.Equal("unavailable", item.adStateImage.sprite.name);
        Run("call RewardWatchAdButtonItem.OnClickWatchVideo");
        Assert.Equal(1, noAd);
        Assert.Equal("Please check your internet connection", TextOf("InfoWindowText"));
        SDKManager.Instance().rewardAdReady = true;
        // With the ad ready, the button switches to its available state within 0.1 seconds.
        Run("wait 0.1");
        Assert.True(Shown("AdAvailable") && Shown("AdAnimation") && !Shown("AdNotAvailable"));
        Assert.Equal("available", item.adStateImage.sprite.name);
        item.OnRewardAdCompleted();
        Assert.Equal(1, finished);
    }

    [Fact]
    public void NoRewardButtonNeedsAnAdAndNoAdButtonTellsSo()
    {
        Run("call Cover.CareerSelected", "call Cover.PlayButtonClicked", "call CarParkUICtrl.OpenWin");
        // NoRewardButton stays hidden until an ad is ready and 0.1 seconds have passed.
        Assert.False(Shown("NoRewardButton"));
        SDKManager.Instance().rewardAdReady = true;
        Run("wait 0.1");
        Assert.True(Shown("NoRewardButton"));
        Run("call NoRewardAnimation.WatchAd");
        Assert.Contains("[analytics] success watch no reward ad", log.ToString());
        Load("Garage");
        Run("call NoADAvailable.OnClick");
        Assert.Equal("No video available now, please try again later", TextOf("InfoWindowText"));
    }
}
