/*
 * Runs the remove-ads purchase dialog. OpenWindow replaces any open copy with a new one from the
 * RemoveAdDialog resource placed under the FWindow object. OnrealMoneyBy starts the store purchase
 * with this panel as callback target. BuySucceeded turns off the selected ad types, pays
 * rewardMoney, tells listeners to refresh, shows a tip and closes the dialog.
 */
using eeGames.Widget;
using DG.Tweening;
using UnityEngine;

public class RemoveAdPanel : SDKComponent
{
    public static RemoveAdPanel instace;
    public string buyKey;

    public int rewardMoney = 60000;
    public bool removeInterstitailAd = true;
    public bool removeBannerAd = true;
    public bool removeHouseAd = true;

    public GameObject maskInGame;
    public GameObject maskInGarage;
    // Use this for initialization
    void Awake()
    {

    }

    void Start()
    {
        // One of two masks is shown, depending on whether the scene name contains ingame.
        if (Application.loadedLevelName.Contains("ingame") == true)
        {
            maskInGame.SetActive(true);
            maskInGarage.SetActive(false);
        }
        else
        {
            maskInGame.SetActive(false);
            maskInGarage.SetActive(true);
        }
    }

    public void Close()
    {
        Destroy(this.gameObject);
    }

    public void OnrealMoneyBy()
    {
        SDKManager.Instance().BillItem(this, buyKey);
    }

    public override void BuySucceeded()
    {
        CloseAd();
        GetReward();
        // Posted after CloseAd and GetReward, so its listeners run once the ads are switched off
        // and the money is paid.
        NotificationCenter.DefaultCenter.PostNotification(this, "SetButtonState");

        // When FirstPurchaseReward is false, the tip is stored as FirstPurchaseSingleton's
        // follow-up action instead of shown now.
        if (!FirstPurchaseSingleton.instance.FirstPurchaseReward)
        {
            FirstPurchaseSingleton.instance.actionAfterFirstRewardTip = PlayAnimation;
        }
        else
        {
            PlayAnimation();
        }

        Close();
    }

    public void PlayAnimation()
    {
        Debug.Log("play push remove ad animation");
        // The delayed call uses nothing from this panel, so it still runs after Close has
        // destroyed it.
        DOVirtual.DelayedCall(0.5f, () =>
        {
            WidgetManager.Instance.Push(WidgetName.RemoveAdTipPanel, true, true, false, false);
        });
    }

    public void CloseAd()
    {
        if (removeInterstitailAd)
        {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        }

        if (removeBannerAd)
        {
            SDKManager.Instance().CloseAdMobeBannerAllTheTime();
        }

        if(removeHouseAd)
        {
            SDKManager.Instance().CloseHouseAdAllTheTime();
        }

        // Runs once after the three switches, so components refresh against the final state.
        SDKManager.Instance().FreashSDKComponents();
    }

    public void GetReward()
    {
        Main.Sington().GetUserData().money += rewardMoney;
    }

    public static void OpenWindow()
    {
        if (RemoveAdPanel.instace != null)
            GameObject.Destroy(RemoveAdPanel.instace.gameObject);

        RemoveAdPanel.instace = (GameObject.Instantiate(Resources.Load("RemoveAdDialog")) as GameObject).GetComponent<RemoveAdPanel>();

        // Setting parent keeps the world transform, so scale and position are reset afterwards to
        // fit the dialog to its new parent.
        RemoveAdPanel.instace.transform.parent = GameObject.Find("FWindow").transform;
        RemoveAdPanel.instace.transform.localScale = Vector3.one;
        RemoveAdPanel.instace.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }
}
