/*
 * Checks how throttle drains the fuel held in User.gameOil, where nothing is spent, and what
 * happens at an empty tank. It also checks how OilAdder refills missed units from a saved stamp
 * and tops up from ads. Finally it checks how OilAdder formats the percent and time texts. The
 * career level and the paid-fuel flag serve as the cases where no fuel is spent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FuelTests : GameTest
{
    static float Oil { get { return User.gameOil; } }

    /// <summary>
    /// The 0.9 s wait lets the tip appear, so that OnFreeTip can dismiss it and restart the clock.
    /// </summary>
    static void EnterFreeRun()
    {
        EnterMode("FreeMode");
        Run("wait 0.9", "call CarParkUICtrl.OnFreeTip");
    }

    [Fact]
    public void ThrottleDrainsFuelOnlyInFreeAndXMode()
    {
        // Two seconds of full throttle in the career level leave the tank at 100.
        Run("call Cover.CareerSelected", "call Cover.PlayButtonClicked", "axis Vertical 1", "wait 2");
        Assert.Equal(100, Oil);
        Run("axis Vertical 0");
        EnterFreeRun();
        Run("wait 1");
        // Idling in Free Run spends nothing; only throttle does.
        Assert.Equal(100, Oil);
        Run("axis Vertical 1", "wait 3");
        // Three seconds of throttle spend about one unit. The percent equals the amount here,
        // because MaxOil still has its starting value.
        Assert.InRange(Oil, 98.9f, 99.1f);
        Assert.Equal(Oil, OilAdder.GetSington().OilPesent());
        Run("axis Vertical 0", "wait 1");
        Assert.InRange(Oil, 98.9f, 99.1f);
    }

    /// <summary>
    /// Receives OnBuyOil by method name through NotificationCenter and counts the posts.
    /// </summary>
    public class FuelWatcher : MonoBehaviour
    {
        public int posts;
        void OnBuyOil() { posts++; }
    }

    [Fact]
    public void EmptyTankPostsOnceAndStallsTheBus()
    {
        EnterFreeRun();
        FuelWatcher watcher = new GameObject("Watcher").AddComponent<FuelWatcher>();
        NotificationCenter.DefaultCenter.AddObserver(watcher, "OnBuyOil");
        // The tank is near empty and the bus is moving, including downward, to check that the
        // stall brakes only horizontal speed.
        User.gameOil = 0.05f;
        Rigidbody bus = CarParkGameRule.single.userCar.GetComponent<Rigidbody>();
        bus.velocity = new Vector3(3, -2, 4);
        Run("axis Vertical 1", "wait 1");
        Assert.Equal(0, Oil);
        // The tank clamps at 0 and posts once despite a full second of throttle. Horizontal speed
        // falls from 5 to between 0.3 and 2, and below 0.05 two seconds later, while y stays at
        // -2.
        Assert.Equal(1, watcher.posts);
        Assert.Equal(-2, bus.velocity.y);
        Assert.InRange(new Vector3(bus.velocity.x, 0, bus.velocity.z).magnitude, 0.3f, 2);
        Run("wait 2");
        Assert.InRange(new Vector3(bus.velocity.x, 0, bus.velocity.z).magnitude, 0, 0.05f);
    }

    [Fact]
    public void PaidFuelDoesNotDrain()
    {
        EnterFreeRun();
        // With this flag set, throttle spends nothing.
        PlayerPrefs.SetInt("realMoneyBuy_Oil", 1);
        Run("axis Vertical 1", "wait 2");
        Assert.Equal(100, Oil);
    }

    /// <summary>
    /// Seconds since the start of the year, the same kind of stamp that lastRemainTime_Oil holds.
    /// </summary>
    static double Now { get { return DateTime.Now.DayOfYear * 86400 + DateTime.Now.TimeOfDay.TotalSeconds; } }

    [Fact]
    public void MissedUnitsComeBackAtOnceButNotPastFull()
    {
        // A stamp 31 s old on a tank of 90 gives 6 units at once, and the countdown to the next
        // unit then reads 28 to 29.
        PlayerPrefs.SetInt("fristStart_Oil", 1);
        PlayerPrefs.SetString("lastRemainTime_Oil", (Now - 31).ToString());
        User.gameOil = 90;
        OilAdder adder = OilAdder.GetSington();
        Run("wait 0.1");
        Assert.Equal(96, Oil);
        Assert.InRange(adder.remainAddoilTime, 4 * 6 + 4, 4 * 6 + 5);
        PlayerPrefs.SetString("lastRemainTime_Oil", (Now - 61).ToString());
        // A 61 s stamp would add more than the 2 units missing, so the tank stops at 100.
        User.gameOil = 98;
        // Each new OilAdder reads the stamp as it starts, which is why each case creates one and
        // then waits a frame.
        new GameObject().AddComponent<OilAdder>();
        Run("wait 0.1");
        Assert.Equal(100, Oil);
        // A stamp one second old still gives one unit, taking 50 to 51.
        PlayerPrefs.SetString("lastRemainTime_Oil", (Now - 1).ToString());
        User.gameOil = 50;
        new GameObject().AddComponent<OilAdder>();
        Run("wait 0.1");
        Assert.Equal(51, Oil);
        // Stamps count from New Year, so a unit due a second ago last year reads a year ahead.
        PlayerPrefs.SetString("lastRemainTime_Oil", (Now + (DateTime.IsLeapYear(DateTime.Now.Year - 1) ? 366 : 365) * 86400 - 1).ToString());
        new GameObject().AddComponent<OilAdder>();
        Run("wait 0.1");
        Assert.Equal(52, Oil);
    }

    [Fact]
    public void AdFuelPassesTheGameSceneGate()
    {
        Run("call Cover.CareerSelected", "call Cover.PlayButtonClicked");
        User.gameOil = 40;
        OilAdder adder = OilAdder.GetSington();
        // In this scene AddPlayerLife changes nothing, while the ad top-up adds 70 to 40 and caps
        // at 100.
        adder.AddPlayerLife(10);
        Assert.Equal(40, Oil);
        adder.WatchADsdPlayerLife(70);
        Assert.Equal(100, Oil);
    }

    [Fact]
    public void FuelPercentAndTimeTexts()
    {
        OilAdder adder = OilAdder.GetSington();
        Run("wait 0.1");
        User.gameOil = 50;
        Assert.Equal(50, adder.OilPesent());
        User.MaxOil = 200;
        adder = new GameObject().AddComponent<OilAdder>();
        Run("wait 0.1");
        // The percent is taken against MaxOil, so 50 of 200 gives 25 once a new adder has read the
        // new maximum.
        Assert.Equal(25, adder.OilPesent());
        Text text = new GameObject().AddComponent<Text>();
        // Below an hour SetTime writes mm:ss (125 s becomes 02:05); from an hour on it writes
        // hh:mm:ss (10861 s becomes 03:01:01).
        adder.SetTime(text, 125);
        Assert.Equal("02:05", text.text);
        adder.SetTime(text, 3 * 3600 + 61);
        Assert.Equal("03:01:01", text.text);
    }
}
