/*
 * Tests for RewardResponses, plus a colour door and facing texts in loaded levels, driven through
 * the GameTest harness. The constructor runs a fixed script of calls, fetches RewardResponses and
 * sets its target text to "100". Each fact then issues more script commands and moves time forward
 * with "wait" or Host.Frames. It asserts on User balances, on-screen texts and the log.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests : GameTest
{
    RewardResponses reward;

    public RewardTests()
    {
        Run("call Cover.CareerSelected", "call Cover.PlayButtonClicked", "call CarParkUICtrl.OpenWin");
        reward = Get<RewardResponses>();
        // This value is the base for the asserted totals, e.g. CoinRewardCoinWithAnim 500 ends
        // with TotalBonus "600", which is 100 + 500.
        reward.TargetText.text = "100";
    }

    [Fact]
    public void CoinAndGoldRewardsWaitForTheAnimationIfThereIsOne()
    {
        Run("call RewardResponses.CoinReward 30", "call RewardResponses.GoldReward 4");
        // While cashAnim is set, neither reward is credited before the one-second wait.
        Assert.Equal(0, User.money + User.gold);
        Run("wait 1");
        Assert.Equal(30, User.money);
        Assert.Equal(4, User.gold);
        // With cashAnim cleared, rewards are credited at once: money 30 + 5 = 35 and gold 4 + 6 =
        // 10.
        reward.cashAnim = null;
        Run("call RewardResponses.CoinReward 5", "call RewardResponses.GoldReward 6");
        Assert.Equal(35, User.money);
        Assert.Equal(10, User.gold);
    }

    [Fact]
    public void CoinRewardWithAnimCountsUpAndDoublesTheMultiplier()
    {
        Run("call RewardResponses.CoinRewardCoinWithAnim 500");
        Assert.Equal(500, User.money);
        Assert.Equal("+10000", reward.cashAnimText.text);
        Assert.False(Shown("WatchAdButton"));
        Run("wait 1");
        Assert.Equal("x2", TextOf("Multiple"));
        Run("wait 2.1");
        Assert.Equal("600", TextOf("TotalBonus"));
    }

    [Fact]
    public void XModeCoinRewardGivesGoldAndCountsAHundred()
    {
        // The IsXMode flag turns the coin reward into gold: 500 coins give 700 gold, no money, and
        // a count-up of 100 + 100 = 200.
        PlayerPrefs.SetInt("IsXMode", 1);
        Run("call RewardResponses.CoinRewardCoinWithAnim 500");
        Assert.Equal(700, User.gold);
        Assert.Equal(0, User.money);
        Assert.Equal("gold", reward.cashAnim.GetComponent<Image>().sprite.name);
        Run("wait 3.1");
        Assert.Equal("200", TextOf("TotalBonus"));
        reward.cashAnim = null;
        // A second call adds another 700 gold, for 1400, and must log no exception.
        Run("call RewardResponses.CoinRewardCoinWithAnim 500");
        Assert.Equal(1400, User.gold);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void GoldAndShownAmountRewardsCountUp()
    {
        // With a total text set to 10, the gold reward of 50 counts it up to 60, and TotalBonus
        // reaches 100 + 50 = 150.
        Text total = reward.TargetTotalText = new GameObject("Total").AddComponent<Text>();
        total.text = "10";
        Run("call RewardResponses.GoldRewardCoinWithAnim 50");
        Assert.Equal(50, User.gold);
        Assert.Equal("+100", reward.cashAnimText.text);
        Run("wait 3.1");
        Assert.Equal("60", total.text);
        Assert.Equal("150", TextOf("TotalBonus"));
        Assert.False(Shown("DoubleReward"));
        reward.gameObject.SetActive(true);
        reward.TargetText.text = "200";
        // With TargetText at 200, CoinRewardWithAnim credits 200 money, doubles TotalBonus to 400
        // and shows multiplier x4.
        Run("call RewardResponses.CoinRewardWithAnim 1", "wait 3.1");
        Assert.Equal(200, User.money);
        Assert.Equal("+200", reward.cashAnimText.text);
        Assert.Equal("400", TextOf("TotalBonus"));
        Assert.Equal("x4", TextOf("Multiple"));
    }

    [Fact]
    public void CountUpEndsOnItsTargetAlsoWhilePaused()
    {
        // A time scale of zero checks that DoAnim runs on unscaled time: midway through the 0.5 s
        // run the value lies strictly between 0 and 77, and afterwards it is exactly 77 with the
        // callback fired.
        TimeManager.scale = 0;
        bool done = false;
        Text text = reward.TargetTotalText = reward.TargetText;
        reward.StartCoroutine(reward.DoAnim(text, 0, 77, 0.5f, () => done = true));
        Run("wait 0.3");
        Assert.InRange(int.Parse(text.text), 1, 76);
        Run("wait 0.3");
        Assert.Equal("77", text.text);
        Assert.True(done);
    }

    [Fact]
    public void ColorDoorCyclesOnItsOwnMaterial()
    {
        Renderer door = (Object.Instantiate(Resources.Load("Level/FreeMode")) as GameObject).transform.FindChild("ColorDoor").GetComponent<Renderer>();
        // Each colour is compared every 0.3 s to one decimal place on red and green.
        Color[] expected = { Color.red * 0.5f, Color.green * 0.5f, Color.yellow * 0.5f, Color.red * 0.5f };
        foreach (Color c in expected)
        {
            Host.Frames(0.3f);
            Assert.Equal(c.r, door.material.color.r, 1);
            Assert.Equal(c.g, door.material.color.g, 1);
        }
        // The shared material staying white shows the cycle changes only this renderer's own
        // material.
        Assert.Equal(Color.white, door.sharedMaterial.color);
    }

    [Fact]
    public void TextsFaceThePointCameraOrTheMainCamera()
    {
        FactoryPoint point = (Object.Instantiate(Resources.Load("Level/XMode")) as GameObject).GetComponentInChildren<FactoryPoint>();
        Transform text = point.loader[0].text.transform;
        text.gameObject.SetActive(true);
        Transform sign = point.transform.FindChild("FactorySign");
        Host.Frames(0.1f);
        // Before the point camera is active, the text must update without logging an exception.
        Assert.DoesNotContain("Exception", log.ToString());
        point.camera.SetActive(true);
        Host.Frames(0.1f);
        Vector3 away = text.position - point.camera.transform.position;
        // Each text faces along its offset from its camera, with the vertical part halved and the
        // result normalised.
        Assert.Equal(new Vector3(away.x, away.y * 0.5f, away.z).normalized, text.forward);
        away = sign.position - Camera.main.transform.position;
        Assert.Equal(new Vector3(away.x, away.y * 0.5f, away.z).normalized, sign.forward);
    }
}
