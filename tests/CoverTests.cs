/*
 * Checks the title screen, which each test finds already loaded and then drives with "call" and
 * "wait" commands. Load("Cover") reloads the scene, so a test can show which choices come back
 * from PlayerPrefs, such as sound, control type, mode unlocks and the last chosen mode. Timed
 * steps such as panel closes and scene changes are asserted only after a "wait" long enough for
 * them.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class CoverTests : GameTest
{
    [Fact]
    public void HostLoadsTheTitleScreenAndStartsIt()
    {
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.True(Shown("Social"));
        Assert.Equal("0", TextOf("Coins"));
    }

    [Fact]
    public void FirstLaunchShowsSocialLocksAndXModeOffer()
    {
        Assert.True(Shown("FreeModeLock") && Shown("XModeLock") && Shown("XMode"));
        Assert.True(Shown("MissionButton") && !Shown("CareerButton") && !Shown("FreeRunButton"));
        Assert.Equal("Unlock X Mode Now?", TextOf("Describle"));
        // Social shows on the first load only; after a second Load of Cover it is hidden.
        Load("Cover");
        Assert.False(Shown("Social"));
    }

    [Fact]
    public void ChoosingAModeShowsItsOfferAndSavesIt()
    {
        Run("call Cover.FreeRunSelected");
        Assert.Equal("Unlock Free Run Mode Now?", TextOf("Describle"));
        Assert.True(Shown("FreeMode") && Shown("FreeRunButton") && !Shown("MissionButton"));
        // Free run is saved as 1 and mission as 0 under LastChooseModeType.
        Assert.Equal(1, PlayerPrefs.GetInt("LastChooseModeType"));
        Run("call Cover.CareerSelected");
        Assert.Equal("MISSION Mode Unlocked", TextOf("Describle"));
        Assert.True(Shown("ShowPlayButton") && !Shown("FreeMode"));
        Run("call Cover.MissionSelected");
        Assert.Equal("Unlock X Mode Now?", TextOf("Describle"));
        Assert.Equal(0, PlayerPrefs.GetInt("LastChooseModeType"));
    }

    [Fact]
    public void PlayGoesToLevelOneFirstThenToTheGarage()
    {
        Run("call Cover.CareerSelected", "call Cover.PlayButtonClicked");
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal(1, User.nowlevel);
        Load("Cover");
        // The first play goes to the ingame scene at level 1; after a reload the same steps lead
        // to Garage.
        Run("call Cover.CareerSelected", "call Cover.PlayButtonClicked");
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void PlayALockedModeShowsItsUnlockPanel()
    {
        // Free run is locked, so play stays on Cover and shows the FreeMode offer instead.
        Run("call Cover.FreeRunSelected", "call Cover.PlayButtonClicked");
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.True(Shown("FreeMode"));
        Assert.Contains("[analytics] click Free Mode", log.ToString());
        Run("call Cover.OnXModeEnter");
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.True(ModeInfo.GetSington().IsInXMode());
    }

    [Fact]
    public void SoundAndMusicSwitchesAreSavedAndShown()
    {
        Run("call Cover.OnSound false", "call Cover.OnMusic false");
        Assert.Equal(0, PersistentAudioSettings.MixerVolume);
        Load("Cover");
        Assert.False(Obj("Sound").GetComponent<UnityEngine.UI.Toggle>().isOn);
        Assert.False(Obj("Music").GetComponent<UnityEngine.UI.Toggle>().isOn);
        Run("call Cover.OnMusic true");
        Assert.Equal(1, PersistentAudioSettings.MusicVolume);
    }

    [Fact]
    public void SettingHelpSocialAndModelPanels()
    {
        Run("call Cover.OnSetting");
        Assert.True(Shown("Setting"));
        Run("call Cover.OnCloseSetting", "wait 0.5", "call Cover.OnSetting", "wait 0.5");
        Assert.True(Shown("Setting"));
        // OnSetting toggles, so a second call hides the panel that the previous call reopened.
        Run("call Cover.OnSetting", "wait 0.5");
        Assert.False(Shown("Setting"));
        Run("call Cover.ToggleSocial", "wait 0.5");
        Assert.False(Shown("Social"));
        Run("call Cover.ToggleShowpanel true");
        Assert.True(Shown("ModelPanel"));
        Run("call Cover.ToggleShowpanel false", "wait 0.5");
        Assert.False(Shown("ModelPanel"));
        // The scene change falls between 1.5 and 2.0 seconds after OnHelp: Cover is still loaded
        // at 1.5 s, and Help is loaded after 0.5 s more.
        Run("call Cover.OnHelp", "wait 1.5");
        Assert.Equal("Cover", Application.loadedLevelName);
        Run("wait 0.5");
        Assert.Equal("Help", Application.loadedLevelName);
    }

    [Fact]
    public void ControlChoiceIsSavedAndShownAgain()
    {
        Run("call Cover.OnSetting", "call CtrlChoose.Choose2");
        Assert.True(Shown("Ctrl2Yes") && !Shown("Ctrl1Yes") && !Shown("Ctrl3Yes"));
        // Choose2 is saved as 1, so the second control choice is stored as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("CtrlType"));
        Load("Cover");
        Run("call Cover.OnSetting");
        Assert.True(Shown("Ctrl2Yes") && !Shown("Ctrl1Yes"));
    }

    [Fact]
    public void CoinsFollowTheMoneyAndShopOpens()
    {
        User.money = 750;
        // Coins updates only after the wait, not when money is set.
        Run("wait 0.5");
        Assert.Equal("750", TextOf("Coins"));
        Run("call Coins.OnShop", "wait 2");
        Assert.Equal("Shop", Application.loadedLevelName);
    }

    /// <summary>
    /// Each row gives FristTime, Free unlock, X unlock, IsXMode, IsFreeMode and the button
    /// expected. FristTime 0 gives MissionButton; X unlocked with Free locked gives FreeRunButton.
    /// With both unlocked, IsXMode 1 gives MissionButton, IsFreeMode 1 gives FreeRunButton, and
    /// neither gives CareerButton.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 0, 0, 0, "MissionButton")]
    [InlineData(1, 1, 0, 0, 0, "MissionButton")]
    [InlineData(1, 0, 1, 0, 0, "FreeRunButton")]
    [InlineData(1, 1, 1, 1, 0, "MissionButton")]
    [InlineData(1, 1, 1, 0, 1, "FreeRunButton")]
    [InlineData(1, 1, 1, 0, 0, "CareerButton")]
    public void StartChoosesTheModeFromUnlocksAndLastMode(int fristTime, int freeUnlocked, int xUnlocked, int inX, int inFree, string shown)
    {
        PlayerPrefs.SetInt("FristTime", fristTime);
        PlayerPrefs.SetInt("FreeModeIsUnLock", freeUnlocked);
        PlayerPrefs.SetInt("XModeIsUnLock", xUnlocked);
        PlayerPrefs.SetInt("IsXMode", inX);
        PlayerPrefs.SetInt("IsFreeMode", inFree);
        Load("Cover");
        Assert.True(Shown(shown));
    }

    [Fact]
    public void DataFieldsFallBackToTheFileAndPersist()
    {
        // Level 2 reads Time 150 and locked from the data file until a field is set.
        GameDataEditor.GDELevelDataData level = Main.Sington().GetNowLevelData(2);
        Assert.Equal(150, level.Time);
        Assert.False(level.isunlcok);
        level.isunlcok = true;
        User.nowcar = "car2";
        // Setting a field writes it to PlayerPrefs under a key made of the record and field names,
        // and a new lookup reads it back.
        Assert.Equal(1, PlayerPrefs.GetInt("Level2_isunlcok"));
        Assert.Equal("car2", PlayerPrefs.GetString("UserData_nowcar"));
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
    }
}
