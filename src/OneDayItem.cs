/*
 * Base component for one reward entry. Its hook methods are empty virtuals or only run the given
 * callback, and InvokeRewardEvent fires the inspector-wired normal and ad-reward UnityEvents.
 */
using DarkTonic.MasterAudio;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class OneDayItem : MonoBehaviour
{
    [Header("一般奖励内容")]
    public UnityEvent todayReward;
    [Header("看广告额外奖励内容")]
    public UnityEvent watchADsReward;
    public virtual void Int() { }
    /// <summary>
    /// The base version grants nothing itself; it only runs callBack when one is passed.
    /// </summary>
    public virtual void GetNomalReward(Action callBack = null)
    {
        callBack?.Invoke();
    }
    public virtual void GetADsReward(Action callBack = null)
    {
        callBack?.Invoke();
    }
    public virtual void SetGetNomalReward(bool isNomal = true) { }
    public virtual void SetWatchAds() { }
    public virtual void SetToHasGet() { }
    public virtual void SetTodayChoosed() { }

    /// <summary>
    /// 发送奖励事件
    /// </summary>
    /// <param name="nomalReward"></param>
    /// <param name="watchAdsReward"></param>
    public virtual void InvokeRewardEvent(bool nomalReward = true, bool watchAdsReward = false)
    {
        // With the defaults only the normal event fires. With both flags set, the normal event
        // fires before the ad event.
        if (nomalReward)
        {
            if (todayReward != null)
                todayReward.Invoke();
        }
        if(watchAdsReward)
        {
            if (this.watchADsReward != null)
                this.watchADsReward.Invoke();
        }


    }
}
