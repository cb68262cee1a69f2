/*
 * Shows the remove-ads button only while interstitial, banner and house ads are all still on in
 * the SDK manager, and hides it once any of them is off. The check runs at Start and again on each
 * SetButtonState notification, which RemoveAdPanel posts after a purchase. A click opens the
 * purchase dialog.
 */
using eeGames.Widget;
using UnityEngine;

public class PurchaseRemoveAd : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "SetButtonState");
        SetButtonState();
    }

    public void SetButtonState()
    {
        gameObject.SetActive(CheckState());
    }

    private bool CheckState()
    {
        bool isShow = true;

        if (isShow)
        {
            if (SDKManager.Instance().isAdmobInterstitialOpen == false)
            {
                isShow = false;
            }
        }

        if (isShow)
        {
            if (SDKManager.Instance().isAdmobBannerOpen == false)
            {
                isShow = false;
            }
        }

        if (isShow)
        {
            if (SDKManager.Instance().isHouseadOpen == false)
            {
                isShow = false;
            }
        }
        return isShow;
    }

    public void OnRemovePanelOpen()
    {
        RemoveAdPanel.OpenWindow();
    }
}
