/*
 * Unlocks X mode on the cover through either a rewarded ad or a purchase of the item named by key.
 * The SDK manager calls the overrides back on success, and they unlock the mode and log analytics.
 */
using UnityEngine;

public class UnlockXModePanel : SDKComponent
{
    public Cover cover;

    public string key;
    public void OnWatchAdUnlockMode()
    {
        // Passes this component to the SDK manager so that it receives the completion callback.
        SDKManager.Instance().WatchRewardAd(this);
        AnalyticsEvent.LogUnlockGameModeClick("X Mode", "ByWatch Ad");
    }

    public override void OnRewardAdCompleted()
    {
        cover.UnlockXMode();
        AnalyticsEvent.LogUnlockGameModeSuccess("X Mode", "ByWatch Ad");
    }
    
    public void OnrealMoneyBy()
    {
        SDKManager.Instance().BillItem(this,key);
        AnalyticsEvent.LogUnlockGameModeClick("X Mode", "ByDollar");
    }
    
    public override void BuySucceeded()
    {
        cover.UnlockXMode();
        AnalyticsEvent.LogUnlockGameModeSuccess("X Mode", "ByDollar");
    } 
}
