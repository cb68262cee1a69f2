/*
 * Keeps a watch-ad button's look in step with whether a rewarded ad is ready, and routes clicks
 * and ad completion to assignable callbacks. Update polls SDKManager each frame into adStateFlag.
 * SetAdState redraws the texts, sprite and animation image and copies the flag into
 * preAdStateFalg, so redraws happen only when readiness changes. A click goes to the available or
 * unavailable callbacks according to the last polled flag. OnRewardAdCompleted, an SDKComponent
 * override, runs the finish callbacks.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class RewardWatchAdButtonItem : SDKComponent
{
    /// <summary>
    /// 广告状态-是否可以
    /// </summary>
    public bool adStateFlag = false;
    public bool preAdStateFalg = true;
    public Text adStateAvailableText;
    public Text adStateNoAvailableText;
    public Image adStateImage;
    public Sprite availableSprite;
    public Sprite noAvailableSprite;
    public bool showNoVailableAdDialog = true;
    public Action availableAction;
    public Action noAvailableAction;
    public Action finishWatchAdAction;
    public Action<RewardWatchAdButtonItem> availableActionButton;
    public Action<RewardWatchAdButtonItem> noAvailableActionButton;
    public Action<RewardWatchAdButtonItem> finishWatchAdActionButton;
    public Image imgAnimation;
    void Awake()
    {
        // Draws the starting state from adStateFlag's serialized value, which is false unless set
        // in the inspector, before the first poll.
        SetAdState();
    }

    // Update is called once per frame
    void Update()
    {
        adStateFlag = SDKManager.Instance().IsRewardAdReady();
        // Comparing with preAdStateFalg keeps SetAdState and its SetNativeSize call from running
        // every frame.
        if(preAdStateFalg!=adStateFlag)
        {
            SetAdState();
        }
        
    }
    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
        if (adStateNoAvailableText != null)
        {
            adStateNoAvailableText.gameObject.SetActive(!adStateFlag);
        }
        if (adStateAvailableText!= null)
        {
            adStateAvailableText.gameObject.SetActive(adStateFlag);
        }
        if (adStateImage != null)
        {
            if(adStateFlag)
            {
                adStateImage.sprite = availableSprite;
                if(imgAnimation!=null)
                {
                    imgAnimation.gameObject.SetActive(true);
                }
             
            }
            else
            {
                adStateImage.sprite = noAvailableSprite;
                if (imgAnimation != null)
                {
                    imgAnimation.gameObject.SetActive(false);
                }
            }
            // Resizes the image to whichever sprite was just chosen.
            adStateImage.SetNativeSize();
        }
        preAdStateFalg = adStateFlag;
    }
    public void OnClickWatchVideo()
    {
        // Uses the flag from the last Update rather than asking the SDK again. Both the plain and
        // the button-passing callbacks fire.
        if (adStateFlag)
        {
            if (availableAction != null)
            {
                availableAction.Invoke();
            }
            if (availableActionButton != null)
            {
                availableActionButton.Invoke(this);
            }
        }
        else
        {
            if (noAvailableAction != null)
            {
                noAvailableAction.Invoke();
            }
            if (noAvailableActionButton != null)
            {
                noAvailableActionButton.Invoke(this);
            }
            // The connection-check info window also shows after those callbacks unless
            // showNoVailableAdDialog has been cleared.
            if (showNoVailableAdDialog)
            {
                OnClickNoAvailableVideo();
            }

        }
    }
    public void OnClickNoAvailableVideo()
    {
        InfoWindowsCtrl.AddInfo(gameObject,"Please check your internet connection", string.Empty,true,string.Empty);
    }

    /// <summary>
    /// 广告结束回调
    /// </summary>
    public override void OnRewardAdCompleted()
    {
        if (finishWatchAdAction != null)
        {
            finishWatchAdAction.Invoke();
        }
        if (finishWatchAdActionButton != null)
        {
            finishWatchAdActionButton.Invoke(this);
        }
    }
}
