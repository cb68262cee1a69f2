/*
 * Drives the Free Run and X Mode scenes through host commands from a fresh save. For Free Run it
 * covers the tip that pauses time and its self-closing countdown, plus reward nodes and
 * checkpoints paying money. For X Mode it covers the factory, where the bus drives through a
 * trigger pair, picks a body and is paid that body's reward as gold. Later tests call FactoryPoint
 * directly to check how its loader pool of bodies empties, refills and gets random rewards.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FreeModeTests : GameTest
{
    /// <summary>
    /// Both accessors look the object up on each call, so they follow a reloaded scene.
    /// </summary>
    static CarParkGameRule Rule { get { return CarParkGameRule.single; } }
    static FactoryPoint Point { get { return Get<FactoryPoint>(); } }
    /// <summary>
    /// Per the asserts after each use, this exit-then-enter order, followed by releasing both,
    /// counts as driving into the factory; the reverse order used later counts as leaving it.
    /// </summary>
    static readonly string[] enter = { "trigger ExitTrigger ParkCube", "trigger EnterTrigger ParkCube", "untrigger ExitTrigger ParkCube", "untrigger EnterTrigger ParkCube" };

    [Fact]
    public void FreeRunCountsUpPausesForTheTipAndPaysNodes()
    {
        EnterMode("FreeMode");
        Assert.True(Shown("FreeMode") && Shown("Camera1"));
        Run("wait 1");
        Assert.True(Shown("FreeModeTip"));
        // The tip freezes the game clock: scale stays 0 until OnFreeTip dismisses it.
        Assert.Equal(0, TimeManager.scale);
        Run("call CarParkUICtrl.OnFreeTip");
        Assert.False(Shown("FreeModeTip"));
        float time = Rule.time;
        Run("wait 1", "trigger RewardNode1 car1", "wait 1");
        // Free Run time counts up, so two waited seconds must add more than one.
        Assert.True(Rule.time > time + 1);
        // A reward node pays 100 at once; the checkpoint then adds between 100 and 200 more.
        Assert.Equal(100, User.money);
        Run("trigger CheckPoint car1", "wait 1");
        Assert.InRange(User.money, 200, 300);
        Run("call CarParkGameRule.OnExit");
        Assert.True(Shown("Result"));
        // FreeTotal reads 100 here, although money already holds at least 200 from the node and
        // the checkpoint.
        Assert.Equal("x1    x10", TextOf("FreeBonus"));
        Assert.Equal("100", TextOf("FreeTotal"));
    }

    [Fact]
    public void FreeRunTipEndsByItselfAfterThreeSeconds()
    {
        EnterMode("FreeMode");
        // Entry already includes a 0.2 s wait. The tip still shows 3.5 s later and is gone by 4 s
        // with scale back at 1, so it closes without OnFreeTip.
        Run("wait 3.5");
        Assert.True(Shown("FreeModeTip"));
        Run("wait 0.5");
        Assert.False(Shown("FreeModeTip"));
        Assert.Equal(1, TimeManager.scale);
    }

    [Fact]
    public void XModeFactoryPaysTheChosenBodyAsGold()
    {
        EnterMode("XMode");
        Assert.True(Shown("XMode") && Shown("Camera3"));
        Run("call CarParkGameRule.RestarButtonClicked", "wait 1");
        Assert.True(Shown("FreeModeTip2"));
        Run(enter);
        // Entering the factory enables MiniPoint and shows the factory camera.
        Assert.True(Point.MiniPoint.enabled && Shown("FactoryCamera"));
        Run("trigger Body1 ParkCube", "wait 0.6");
        // The bus is moved and set rolling so that restart can be checked to put it back at (0, 0,
        // 30) at rest.
        Rule.userCar.transform.position = new Vector3(50, 0, 50);
        Rule.userCar.GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 1);
        Run("call CarParkGameRule.RestarButtonClicked");
        Assert.Equal(new Vector3(0, 0, 30), Rule.userCar.transform.position);
        Assert.Equal(Vector3.zero, Rule.userCar.GetComponent<Rigidbody>().velocity);
        Run(enter);
        // After the restart and re-entry, the pool holds three bodies again, and the first body
        // shows its sprite instead of a reward.
        Assert.Equal(3, Point.loader.Count);
        Assert.True(Shown("Sprite1") && !Shown("Reward1"));
        Run("trigger Body2 ParkCube", "wait 0.5");
        Assert.Equal("Body2", Point.chooseBody.name);
        Assert.True(Shown("RewardImage") && Shown("Reward2"));
        // Rewards are random (see RandomRewardRanges), so the test reads the chosen value and
        // expects the label to print that same number.
        int reward = Point.chooseBody.reward;
        Assert.Equal(reward.ToString(), TextOf("Reward2"));
        Point.camera.transform.position = new Vector3(9, 9, 9);
        // Leaving hides the factory camera and pays the reward as gold, counted as one trailer. It
        // also clears chooseBody, hides Body2 and returns the displaced camera to (0, 15, 40).
        Run("trigger EnterTrigger ParkCube", "trigger ExitTrigger ParkCube", "wait 1");
        Assert.False(Shown("FactoryCamera"));
        Assert.Equal(reward, User.gold);
        Assert.Equal(1, Rule.trailerNum);
        Assert.Equal(reward, Rule.trailerTotal);
        Assert.Null(Point.chooseBody);
        Assert.False(Shown("Body2"));
        Assert.Equal(new Vector3(0, 15, 40), Point.camera.transform.position);
    }

    [Fact]
    public void SecondXModeLevelLoadsWhenAdded()
    {
        // With this flag set, entering X Mode loads the XMode2 level in place of XMode.
        PlayerPrefs.SetInt("isaddxmode2", 1);
        EnterMode("XMode");
        Assert.True(Shown("XMode2") && !Shown("XMode"));
    }

    [Fact]
    public void TrailerEventsRunTheirWiredActions()
    {
        EnterMode("XMode");
        // Two camera steps reach the inside view, as in the career level, before the
        // trailer-change panel opens.
        Run("call CarParkGameRule.CameraNextChange", "call CarParkGameRule.CameraNextChange", "call CarParkGameRule.WatchChangeVehicle");
        Assert.True(Shown("ChangeTrailer") && Shown("Inside"));
        Run("call CarParkGameRule.OnCloseChange", "wait 0.5");
        Assert.False(Shown("ChangeTrailer"));
        Assert.True(Shown("Camera3"));
        Rule.userCar.GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 1);
        // Unloading stops the bus: control is taken, velocity is zeroed, and the view switches to
        // outside with the unload button shown.
        Run("call CarParkGameRule.CameraNextChange", "call CarParkGameRule.UnloadTraillerAction");
        Assert.True(Shown("UnloadButton") && Shown("Outside") && !Shown("Inside"));
        Assert.False(Rule.userCar.canControl);
        Assert.Equal(Vector3.zero, Rule.userCar.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void FactoryPoolRefillsOnceEveryBodyIsUsed()
    {
        EnterMode("XMode");
        FactoryPoint point = Point;
        BodyManager[] bodies = point.loader.ToArray();
        point.chooseBody = bodies[0];
        // SetAllStart takes the chosen body out of loader and deactivates it and its trailer.
        point.SetAllStart();
        Assert.DoesNotContain(bodies[0], point.loader);
        Assert.False(bodies[0].gameObject.activeSelf || bodies[0].trailer.gameObject.activeSelf);
        // Each pass takes a body by hand. hasUseLoader holds 2 after the first pass; the last use
        // empties it and refills loader to all three, reactivating every body and trailer.
        for (int i = 0; i < 2; i++)
        {
            point.chooseBody = point.loader[0];
            point.loader.Remove(point.chooseBody);
            point.SetStart(true, true, true);
            Assert.Equal(i < 1 ? 2 : 0, point.hasUseLoader.Count);
        }
        Assert.Equal(3, point.loader.Count);
        Assert.All(bodies, b => Assert.True(b.gameObject.activeSelf && b.trailer.gameObject.activeSelf));
        bodies[1].text.gameObject.SetActive(true);
        bodies[1].reward = 5;
        // SetClearReward hides the body's text, zeroes its reward and shows its sprite.
        point.SetClearReward();
        Assert.False(bodies[1].text.gameObject.activeSelf);
        Assert.Equal(0, bodies[1].reward);
        Assert.True(bodies[1].spriteRender.activeSelf);
        point.chooseBody = bodies[0];
        bodies[0].text.gameObject.SetActive(true);
        point.SetTextHide(true);
        Assert.False(bodies[0].text.gameObject.activeSelf);
    }

    [Fact]
    public void RandomRewardRanges()
    {
        EnterMode("XMode");
        // Twenty rounds sample the random draw: the chosen body gets 5–200, and among the loader
        // rewards sorted ascending, the lowest falls in 50–200 and the second in 500–700.
        for (int round = 0; round < 20; round++)
        {
            FactoryPoint point = Point;
            point.chooseBody = point.loader[0];
            point.RandomReward();
            // Rewards are read after 0.6 s of frames, so they are expected to be in place by then
            // rather than at the call itself.
            Host.Frames(0.6f);
            Assert.InRange(point.chooseBody.reward, 5, 200);
            int[] others = point.loader.Select(b => b.reward).OrderBy(r => r).ToArray();
            Assert.InRange(others[1], 500, 700);
            Assert.InRange(others[0], 50, 200);
            point.loader.Add(point.chooseBody);
            point.chooseBody = null;
        }
    }
}
