/*
 * Shows the reward-ad button only in frames where the SDK reports an ad ready. WatchAd starts the
 * ad with this component as its callback target and logs the click. On completion, success is
 * logged after the base handling.
 */
using eeGames.Widget;
using UnityEngine;
using UnityEngine.UI;

public class NoRewardAnimation : SDKComponent
{
    public Button norewardButton;
    void Start()
    {

    }

    void Update()
    {
        norewardButton.gameObject.SetActive(SDKManager.Instance().IsRewardAdReady());
    }

    public void WatchAd()
    {
        SDKManager.Instance().WatchRewardAd(this);

        AnalyticsEvent.LogItemClickEvent("watch no reward ad");
    }

    public override void OnRewardAdCompleted()
    {
        base.OnRewardAdCompleted();

        AnalyticsEvent.LogItemSuccessEvent("watch no reward ad");
    }
}
