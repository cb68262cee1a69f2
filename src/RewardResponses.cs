/*
 * Credits rewards to the user data from Main.Sington() and animates the result on screen. When
 * cashAnim is set, a GetRewardAnim on it plays, and DOVirtual.DelayedCall, ignoring time scale,
 * runs a follow-up step after its animTime. CoinReward and GoldReward credit money or gold inside
 * that delayed step. The three *WithAnim methods credit immediately and use the delay to count
 * TargetText and TargetTotalText up through the DoAnim coroutine and to double the multiplier
 * text. Those three read their starting figures from the texts, so the texts must hold plain
 * integers.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RewardResponses : MonoBehaviour
{
    public GameObject cashAnim;
    public Text cashAnimText;
    public Text TargetText;
    public Text TargetTotalText;
    public Text TargetMultiText;
    public Sprite goldSprite;
    void Start()
    {
        if (cashAnim != null)
        {
            cashAnim.SetActive(false);
        }

    }

    public void CoinReward(int coin)
    {
        // Without both animation references, the money and the sound come at once. With them, both
        // wait for the animation time.
        if (cashAnimText != null && cashAnim != null)
        {
            cashAnimText.text = "+" + coin.ToString();
            cashAnim.GetComponent<GetRewardAnim>().PlayAnim();
            DOVirtual.DelayedCall(cashAnim.GetComponent<GetRewardAnim>().animTime, () =>
            {
                MasterAudio.PlaySound("Buy");
                Main.Sington().GetUserData().money += coin;
            }, true);
        }

        else
        {
            Main.Sington().GetUserData().money += coin;
            MasterAudio.PlaySound("Buy");
        }
    }
    /// <summary>
    /// Same flow as CoinReward, but it credits gold.
    /// </summary>
    public void GoldReward(int gold)
    {
        if (cashAnimText != null && cashAnim != null)
        {
            cashAnimText.text = "+" + gold.ToString();
            cashAnim.GetComponent<GetRewardAnim>().PlayAnim();
            DOVirtual.DelayedCall(cashAnim.GetComponent<GetRewardAnim>().animTime, () =>
            {
                MasterAudio.PlaySound("Buy");
                Main.Sington().GetUserData().gold += gold;
            }, true);
        }

        else
        {
            Main.Sington().GetUserData().gold += gold;
            MasterAudio.PlaySound("Buy");
        }
    }

    public void CoinRewardCoinWithAnim(int count)
    {
        // This is parsed before the mode branch, so TargetText must be set and hold an integer
        // even when cashAnim is null and no count-up runs.
        int number = int.Parse(TargetText.text);
        // Outside X mode, count goes to money while the label always reads +10000. In X mode a
        // fixed 700 gold is added whatever count is, the label reads +700, and cashAnim's image
        // switches to goldSprite.
        if (!ModeInfo.GetSington().IsInXMode())
        {
            Main.Sington().GetUserData().money += count;
            cashAnimText.text = "+10000";
        }
        else
        {
            Main.Sington().GetUserData().gold += 700;
            cashAnimText.text = "+700";
            if (cashAnim != null)
                cashAnim.GetComponent<Image>().sprite = goldSprite;
        }
            

        if (cashAnim != null)
        {
            cashAnim.GetComponent<GetRewardAnim>().PlayAnim();
            GetComponent<WatchAdGetReward>().watchAdButton.gameObject.SetActive(false);
            DOVirtual.DelayedCall(cashAnim.GetComponent<GetRewardAnim>().animTime,
                () =>
                {
                    MasterAudio.PlaySound("Buy");

                    if (TargetText != null)
                    {
                        MasterAudio.PlaySound("GetReward");
                        // The main count-up rises by count outside X mode and by a fixed 100 in
                        // it, over 2 seconds.
                        if (!ModeInfo.GetSington().IsInXMode())
                        {
                            StartCoroutine(DoAnim(TargetText, number, number + count, 2f, () =>
                            {
                            }));
                        }
                        else
                        {
                            StartCoroutine(DoAnim(TargetText, number, number + 100, 2f, () =>
                            {
                            }));
                        }
                    }

                    if (TargetTotalText != null)
                    {
                        // The total is read only when the delayed step runs, so it reflects the
                        // text at that moment.
                        var totalNumber = int.Parse(TargetTotalText.text);
                        if (!ModeInfo.GetSington().IsInXMode())
                        {
                            StartCoroutine(DoAnim(TargetTotalText, totalNumber, totalNumber + count, 1f, () =>
                            {
                            }));
                        }
                        else
                        {
                            StartCoroutine(DoAnim(TargetTotalText, totalNumber, totalNumber + 100, 1f, () =>
                            {
                            }));
                        }
                    }

                    if (TargetMultiText != null)
                    {
                        // The multiplier text is an x followed by an integer; for example, x2 is
                        // read as 2 and rewritten as x4.
                        var multiNumber = int.Parse(TargetMultiText.text.Remove(0, 1));
                        TargetMultiText.text = "x" + (2 * multiNumber).ToString();
                    }


                }, true);
        }

    }
    public void GoldRewardCoinWithAnim(int count)
    {
        // TargetText is parsed before the delay, so its value at call time becomes the count-up
        // start.
        int number = int.Parse(TargetText.text);

        Main.Sington().GetUserData().gold += count;
        if(cashAnimText!=null)
        {
            // The label is fixed at +100 whatever count is.
            cashAnimText.text = "+100";
        }
       

        if (cashAnim != null)
        {
            cashAnim.GetComponent<GetRewardAnim>().PlayAnim();
            GetComponent<WatchAdGetReward>().watchAdButton.gameObject.SetActive(false);
            DOVirtual.DelayedCall(cashAnim.GetComponent<GetRewardAnim>().animTime,
                () =>
                {
                    MasterAudio.PlaySound("Buy");

                    if (TargetText != null)
                    {
                        MasterAudio.PlaySound("GetReward");
                        StartCoroutine(DoAnim(TargetText, number, number + count, 2f, () =>
                        {
                            // Hiding the WatchAdGetReward object stops this object's count-ups, so
                            // the shorter total count-up leaves it to this one.
                            GetComponent<WatchAdGetReward>().gameObject.SetActive(false);
                        }));
                    }

                    if (TargetTotalText != null)
                    {
                       var totalNumber = int.Parse(TargetTotalText.text);
                        StartCoroutine(DoAnim(TargetTotalText, totalNumber, totalNumber + count, 1f, () =>
                        {
                            if (TargetText == null)
                                GetComponent<WatchAdGetReward>().gameObject.SetActive(false);
                        }));
                    }

                    if (TargetMultiText != null)
                    {
                        var multiNumber = int.Parse(TargetMultiText.text.Remove(0, 1));
                        TargetMultiText.text = "x" + (2 * multiNumber).ToString();
                    }


                }, true);
        }

    }
    public void CoinRewardWithAnim(float pesent=1)
    {
        // The amount credited is the number shown in TargetText. pesent only scales how far the
        // texts count up, not the money added.
        int number = int.Parse(TargetText.text);

        Main.Sington().GetUserData().money += number;
        if (cashAnimText != null)
        {
            cashAnimText.text = "+" + TargetText.text;
        }
        if (cashAnim != null)
        {
            cashAnim.GetComponent<GetRewardAnim>().PlayAnim();
            DOVirtual.DelayedCall(cashAnim.GetComponent<GetRewardAnim>().animTime,
                () =>
                {
                    MasterAudio.PlaySound("Buy");

                    if (TargetText != null)
                    {
                        MasterAudio.PlaySound("GetReward");
                        // For example, 200 with pesent 1 counts to 400, and with pesent 0.5 to
                        // 300. The cast truncates any fraction.
                        StartCoroutine(DoAnim(TargetText, number, (int)(number + number * pesent), 2f, () =>
                        {
                            GetComponent<WatchAdGetReward>().watchAdButton.gameObject.SetActive(false);
                        }));
                    }

                    if (TargetTotalText != null)
                    {
                        var totalNumber = int.Parse(TargetTotalText.text);
                        // The total gains number times pesent; for example, 1000 plus 200 at
                        // pesent 1 ends at 1200. Both count-ups hide the watch-ad button when they
                        // end, so whichever finishes first does it.
                        StartCoroutine(DoAnim(TargetTotalText, totalNumber, (int)(totalNumber + number * pesent), 1f, () =>
                        {
                            GetComponent<WatchAdGetReward>().watchAdButton.gameObject.SetActive(false);
                        }));
                    }

                    if (TargetMultiText != null)
                    {
                        var multiNumber = int.Parse(TargetMultiText.text.Remove(0, 1));
                        TargetMultiText.text = "x" + (2 * multiNumber).ToString();
                    }


                }, true);
        }

    }

    /// <summary>
    /// Counts a text from one integer to another over time seconds, one step per frame, then sets
    /// the exact end value and runs callback.
    /// </summary>
    public IEnumerator DoAnim(Text numberText, int from, int to, float time = 2f, Action callback = null)
    {
        var timer = 0.0f;
        while (timer <= time)
        {
            // While TimeManager.scale is 0 the timer adds unscaled time, so the count-up keeps
            // moving in real time.
            if (TimeManager.scale == 0)
                timer += Time.unscaledDeltaTime;
            else
                timer += Time.deltaTime;

            // This is linear interpolation truncated to int; from 100 to 300 over 2 seconds, it
            // shows 150 at half a second.
            numberText.text = ((int)(from + (timer / time) * (to - from))).ToString();
            yield return null;
        }
        // The last loop frame may not land exactly on the target, so the final text is set to the
        // exact value.
        numberText.text = to.ToString();
        callback?.Invoke();
    }


}
