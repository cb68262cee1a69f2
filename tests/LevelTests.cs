/*
 * Plays the first career level through host commands and reads the results from scene objects,
 * CarParkGameRule and the captured log. The tests cover the start state, the countdown and star
 * marks, and failure by time-out, crash and lost goods. They also cover passengers boarding, pay
 * and unlocks on a win, and pause. Camera views, music tracks, HUD rewards and time text are
 * checked as well. Sounds appear as [audio] lines in the log, which Count tallies to check that a
 * sound plays exactly once.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    public LevelTests()
    {
        Run("call Cover.CareerSelected", "call Cover.PlayButtonClicked", "wait 0.2");
    }

    static CarParkGameRule Rule { get { return CarParkGameRule.single; } }

    /// <summary>
    /// Regex.Escape makes the brackets in log markers match literally instead of as a pattern.
    /// </summary>
    int Count(string text)
    {
        return Regex.Matches(log.ToString(), Regex.Escape(text)).Count;
    }

    [Fact]
    public void LevelStartsWithItsBusTimerCameraMusicAndControls()
    {
        // Set after the level started; by the end of the two-second wait the Ctrl3 layout shows in
        // place of Ctrl1.
        PlayerPrefs.SetInt("CtrlType", 2);
        Assert.True(Shown("Level1") && Shown("car1"));
        Assert.Equal("01:30", TextOf("BestTime"));
        Assert.True(Shown("Camera1") && !Shown("Camera3"));
        Assert.Equal("MUSIC 1", TextOf("MusicText"));
        Assert.True(Shown("Radio"));
        Run("wait 2");
        // The clock counts down from about 120 s; after the 0.2 s start wait plus two seconds it
        // reads 117 to 118.
        Assert.InRange(Rule.time, 117, 118);
        Assert.True(Shown("Ctrl3") && !Shown("Ctrl1"));
        // 90.05 minus 0.1 drops below 90, which lights only BestStar1 and moves BestTime to the
        // 01:00 mark.
        Rule.time = 90.05f;
        Run("wait 0.1");
        Assert.True(Shown("BestStar1") && !Shown("BestStar2"));
        Assert.Equal("01:00", TextOf("BestTime"));
    }

    [Fact]
    public void TimeOutFailsTheLevelOnce()
    {
        // At zero the info text appears first, and Fail follows within another second at scale 0.
        Rule.time = 0.05f;
        Run("wait 0.5");
        Assert.Equal("Time Out!", TextOf("InfoText"));
        Assert.False(Shown("Fail"));
        Run("wait 1");
        Assert.True(Shown("Fail"));
        Assert.Equal("Time Out!", TextOf("GameOverText"));
        Assert.Equal(0, TimeManager.scale);
        Assert.Equal(1, Count("[audio] play TimeOut"));
        // After a reset, the bus reaches FinalPoint and the clock then runs out; this must end in
        // a win, with no second TimeOut sound.
        Run("call CarParkGameRule.OnReset", "wait 0.2");
        Rule.finalPoint.SetActive(true);
        Run("trigger FinalPoint car1");
        Rule.time = 0.5f;
        Run("wait 4");
        Assert.True(Shown("win"));
        Assert.False(Shown("Fail"));
        Assert.Equal(1, Count("[audio] play TimeOut"));
    }

    [Fact]
    public void PassengersBoardAndOpenTheFinalPoint()
    {
        // Reaching MissionPoint1 takes control away while the passengers walk in. Ten seconds
        // later they are hidden, control returns, and FinalPoint, Camera1 and Tip2 show.
        Run("trigger MissionPoint1 car1");
        Assert.False(Rule.userCar.canControl);
        Assert.Equal("IdleWalk", Obj("People1_1").GetComponent<Animator>().state);
        Run("wait 10");
        Assert.False(Shown("People1_1") || Shown("People1_2"));
        Assert.True(Rule.userCar.canControl);
        Assert.True(Shown("FinalPoint") && Shown("Camera1"));
        Assert.True(Shown("Tip2"));
    }

    [Fact]
    public void WinningPaysStarsAndTimeAndUnlocksTheNextLevel()
    {
        Run("trigger MissionPoint1 car1", "wait 10", "trigger FinalPoint car1");
        // FinalPoint switches to Camera2 and takes control; win shows within 2.5 s with three
        // stars.
        Assert.True(Shown("Camera2"));
        Assert.False(Rule.userCar.canControl);
        Run("wait 2.5");
        Assert.True(Shown("win") && Shown("Star3"));
        Assert.Equal("150", TextOf("StarBonus"));
        int timeBonus = int.Parse(TextOf("TimeBonus"));
        // Pay is 150 for three stars plus ten per remaining second, truncated; for example, 100.37
        // s left gives 1003.
        Assert.Equal((int)(Rule.time * 10), timeBonus);
        Assert.Equal(150 + timeBonus, User.money);
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
        Assert.Equal(3, Main.Sington().GetNowLevelData(1).nowStars);
        Run("wait 2.5");
        Assert.True(Shown("winOver") && Shown("RateOver"));
        Run("call CarParkGameRule.OnNextLevel", "wait 2");
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal("" + User.money, TextOf("Coins"));
        Run("call Garage.OnPlay", "wait 2");
        Assert.True(Shown("Level2"));
        // Level 2's clock starts near 150 s.
        Assert.InRange(Rule.time, 147, 148);
    }

    [Fact]
    public void StarsPayOnlyAboveTheBestAndRateShowsOnce()
    {
        // With one star already stored and the rating done for level 1, a two-star win pays only
        // for the star above the best: x1 at 50. RateOver stays hidden.
        Main.Sington().GetNowLevelData(1).nowStars = 1;
        RatemeLevelHandler.GetInstance().CompleteLevel("1", null);
        Rule.finalPoint.SetActive(true);
        Run("trigger FinalPoint car1");
        Rule.time = 65.5f;
        Run("wait 5");
        Assert.True(Shown("Star1") && Shown("Star2") && !Shown("Star3"));
        Assert.Equal("50", TextOf("StarBonus"));
        Assert.Equal("" + (int)(Rule.time * 10), TextOf("TimeBonus"));
        Assert.Equal("x1    x50", TextOf("StarInfo"));
        Assert.Equal("x" + (int)Rule.time + "    x10", TextOf("TimeInfo"));
        Assert.Equal(50 + (int)(Rule.time * 10), User.money);
        Assert.False(Shown("RateOver"));
    }

    [Fact]
    public void LeavingTheRoadCrashes()
    {
        // A crash shows Dead, halves the time scale and raises the centre of mass. The message
        // appears after 3 s and Fail after 5 s.
        Run("trigger RoadEdge car1");
        Assert.True(Shown("Dead"));
        Assert.Equal(0.5f, TimeManager.scale);
        Assert.Equal(new Vector3(0, 5, 0), Rule.userCar.GetComponent<Rigidbody>().centerOfMass);
        Run("wait 3");
        Assert.Equal("Your vehicle crashed!", TextOf("InfoText"));
        Run("wait 2");
        Assert.True(Shown("Fail"));
    }

    [Fact]
    public void DeadlyPlaceFixesTheCameraOnTheWreck()
    {
        // The camera ends up following a separate transform left where the bus was, not the bus
        // itself.
        Rule.userCar.transform.position = new Vector3(3, 0, 7);
        Run("trigger DeadlyPlace car1", "wait 1");
        Assert.True(Shown("CarBack"));
        Assert.NotSame(Rule.userCar.transform, Rule.followCamera.target);
        Assert.Equal(new Vector3(3, 0, 7), Rule.followCamera.target.position);
        Run("wait 2.5");
        Assert.True(Shown("Fail"));
    }

    [Fact]
    public void LosingEveryGoodFailsUnlessOneComesBack()
    {
        // The goods counter drops at once, but failing waits: a good returning within 1.5 s keeps
        // the level going at 1/2. Losing it again brings the message within a second and Fail two
        // seconds later.
        Run("untrigger Cargo Good1", "untrigger Cargo Good2");
        Assert.Equal("0/2", TextOf("Goods"));
        Run("trigger Cargo Good2", "wait 1.5");
        Assert.Equal("1/2", TextOf("Goods"));
        Assert.False(Rule.isFail);
        Run("untrigger Cargo Good2", "wait 1");
        Assert.Equal("All the goods lost!", TextOf("InfoText"));
        Run("wait 2");
        Assert.True(Shown("Fail"));
    }

    [Fact]
    public void PauseResumeAndLeavingTheLevel()
    {
        Run("call CarParkGameRule.ShowPause");
        Assert.True(Shown("Pause"));
        Assert.Equal(0, TimeManager.scale);
        // Resuming restores scale 1 within the wait; with control off, ShowPause opens nothing.
        Run("call CarParkGameRule.HidePause", "wait 1.5");
        Assert.False(Shown("Pause"));
        Assert.Equal(1, TimeManager.scale);
        Rule.userCar.canControl = false;
        Run("call CarParkGameRule.ShowPause");
        Assert.False(Shown("Pause"));
        Run("call CarParkGameRule.OnReset");
        Assert.Equal("ingame", Application.loadedLevelName);
        Run("call CarParkGameRule.OnMenu");
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    [Fact]
    public void LevelSelectGoesToTheGarage()
    {
        Run("call CarParkGameRule.OnLevelSelect");
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void CameraStepsThroughViewsWithInsideView()
    {
        // The views cycle Camera1, Camera3, the inside FristCamera (saved as NowCamera 2) and back
        // to Camera1 with the outside model.
        Run("call CarParkGameRule.CameraNextChange");
        Assert.True(Shown("Camera3"));
        Run("call CarParkGameRule.CameraNextChange");
        Assert.True(Shown("FristCamera") && Shown("Inside") && !Shown("Outside"));
        Assert.Equal(2, PlayerPrefs.GetInt("NowCamera"));
        Run("call CarParkGameRule.CameraNextChange");
        Assert.True(Shown("Camera1") && Shown("Outside") && !Shown("Inside"));
    }

    [Fact]
    public void MusicCyclesTenTracksThenTurnsOff()
    {
        // The level start plus nine changes gives ten playlist starts, reaching MUSIC 10. The next
        // change turns the radio off, and the one after that restarts at MUSIC 1.
        for (int i = 0; i < 9; i++) Run("call CarParkGameRule.ChangeMusic");
        Assert.Equal("MUSIC 10", TextOf("MusicText"));
        Assert.Equal(10, Count("[audio] playlist InGame"));
        Assert.True(Shown("Radio"));
        Run("call CarParkGameRule.ChangeMusic");
        Assert.False(Shown("Radio"));
        Assert.True(Shown("MusicButon"));
        Run("call CarParkGameRule.ChangeMusic");
        Assert.Equal("MUSIC 1", TextOf("MusicText"));
        Assert.True(Shown("Radio"));
    }

    [Fact]
    public void Car9PlaysItsOwnPlaylist()
    {
        User.nowcar = "car9";
        // Choosing car9 and resetting the level starts that car's own playlist.
        Run("call CarParkGameRule.OnReset", "wait 0.2");
        Assert.Contains("[audio] playlist car9", log.ToString());
    }

    [Fact]
    public void HudTogglesAndRewards()
    {
        // ShowReward only plays the animation and money stays 0. A second after the gold reward,
        // both 120 money and 7 gold are in.
        Run("call CarParkUICtrl.ShowReward 120");
        Assert.True(Shown("CashAnim"));
        Assert.Equal("+120", TextOf("CashAnimText"));
        Assert.Equal(0, User.money);
        Run("call CarParkUICtrl.ShowGoldReward 7", "wait 1");
        Assert.Equal(120, User.money);
        Assert.Equal(7, User.gold);
        Run("call CarParkUICtrl.ShowInfo Hello");
        Assert.True(Shown("ShowInfo"));
        Run("call CarParkUICtrl.ToggleHideUi false", "call CarParkUICtrl.ToggleRestartButton true");
        Assert.False(Shown("HUD"));
        Assert.True(Shown("RestartButton"));
        // Showing the unloader takes control away, so DetectControlState hides ControlRoot;
        // SetUnloadHide gives control back.
        Run("call CarParkUICtrl.ToggleUnLoader true");
        Assert.True(Shown("UnloadButton") && Shown("UnloadTrailer"));
        Assert.False(Rule.userCar.canControl);
        Run("call CarParkGameRule.DetectControlState");
        Assert.False(Shown("ControlRoot"));
        Run("call CarParkUICtrl.SetUnloadHide", "call CarParkGameRule.DetectControlState");
        Assert.True(Rule.userCar.canControl && Shown("ControlRoot"));
        Animator dancer = Obj("People1_1").GetComponent<Animator>();
        Assert.Equal("dance", dancer.state);
        Assert.InRange(dancer.normalizedTime, 0, 0.9f);
    }

    [Fact]
    public void TimeTextsCountMinutesAndSeconds()
    {
        // Fractions are dropped rather than rounded: 125.9 becomes 02:05 and 59.99 becomes 00:59.
        Assert.Equal("02:05", Rule.uiCtrl.GetTimeString(125.9f));
        Assert.Equal("00:59", Rule.uiCtrl.GetTimeString(59.99f));
        // 61.5 minus 0.1 is 61.4, which the HUD shows as 01:01.
        Rule.time = 61.5f;
        Run("wait 0.1");
        Assert.Equal("01:01", TextOf("Time"));
    }
}
