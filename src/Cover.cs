/*
 * Drives the cover screen. On start it refreshes the lock overlays for Free Mode and X Mode, sets
 * the sound and music toggles from the saved volumes, shows the social panel on the first launch
 * only, and picks a starting mode. Picking a mode leaves only that mode's button visible and,
 * through ShowModeInfo, shows either an unlock panel or the play button. PlayButtonClicked sends
 * Career to OnPlayer, Mission to the X Mode path and FreeRun to the Free Mode path, and each path
 * writes the IsFreeMode and IsXMode preferences before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using System.Collections.Generic;

public class Cover : SDKComponent
{

    /// <summary>
    /// Preference key that the three selection handlers write, holding the chosen ModeType as its
    /// integer value.
    /// </summary>
    private const string lastChooseModeTye = "LastChooseModeType";
    public Toggle music;
    public Toggle sound;
    private bool isSettingOpen;//設定選單是否開啟
    public string key;
    public GameObject lockedFreeMode;
    public GameObject xMode;
    public GameObject missionButton;
    public GameObject freeRunButton;
    public GameObject careerButton;
    public Text describleText;
    public ModeType selectedType;
    public bool isHide = true;
    /// <summary>
    /// SetStartType fills this with the three mode buttons, and FreshModeButtonState relies on it
    /// to hide every button except the selected one.
    /// </summary>
    private List<GameObject> allModeButtons = new List<GameObject>();
    /// <summary>
    /// While this is true, a run whose FristTime preference is still 0 starts on Mission whatever
    /// the unlock state.
    /// </summary>
    private bool useFirstSelectUnlocked = true;
    public enum ModeType
    {
        Mission = 0,
        FreeRun = 1,
        Career = 2,
    }

    void Start()
    {
        this.CheckFreeMode();
        UITween.ShowTween("Cover");

        // A saved volume of exactly 0 turns the matching toggle off. Any other value leaves the
        // toggle as it was set in the scene.
        if (PersistentAudioSettings.MixerVolume == 0)
        {
            this.sound.isOn = false;
        }
        if (PersistentAudioSettings.MusicVolume == 0)
        {
            this.music.isOn = false;
        }

        // The social panel is hidden first, then shown only while FirstOpen is still 0. Writing 1
        // means this happens once, until the preference is cleared.
        UITween.SetTweenHide("Social");

        if (PlayerPrefs.GetInt("FirstOpen", 0) == 0)
        {
            this.isHide = false;
            PlayerPrefs.SetInt("FirstOpen", 1);
            UITween.ShowTween("Social");
        }
        Main.Sington();
        this.SetStartType();

    }

    //音效開關
    public void OnSound(bool ison)
    {

        if (ison)
        {

            PersistentAudioSettings.MixerVolume = 1;

        }
        else
        {
            PersistentAudioSettings.MixerVolume = 0;

        }

    }

    //音樂開關
    public void OnMusic(bool ison)
    {

        if (ison)
        {
            PersistentAudioSettings.MusicVolume = 1;

        }
        else
        {

            PersistentAudioSettings.MusicVolume = 0;

        }

    }

    //設定界面開關
    public void OnSetting()
    {
        if (!this.isSettingOpen)
        {
            this.isSettingOpen = true;
            UITween.ShowTween("Setting");
        }
        else
        {
            this.isSettingOpen = false;
            UITween.HideTween("Setting");
        }
    }

    public void OnCloseSetting()
    {
        this.isSettingOpen = false;
        UITween.HideTween("Setting");

    }

    //help
    public void OnHelp()
    {
        ChangeScene.StartChange("Help", 2f);
    }

    public void OnPlayer()
    {
        
        // A FristTime of 0 marks the first play: the level is reset to 1 and the game goes
        // straight to the ingame scene, while later plays go to Garage. Both branches write 0 to
        // IsFreeMode and IsXMode, so neither flag stays set.
        if (PlayerPrefs.GetInt("FristTime", 0) == 0)
        {
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 0);
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsXMode, 0);
            Main.Sington().GetUserData().nowlevel = 1;
            Loading.LoadScene("ingame", "Loading");
            PlayerPrefs.SetInt("FristTime", 1);
            Main.Sington().isfirstgame = false;
        }
        else
        {
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 0);
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsXMode, 0);
            Loading.LoadScene("Garage", "Loading");
            Main.Sington().isfirstgame = false;
        }
    }

    public void UnlockFreeMode()
    {
        // Saves the unlock, then CheckFreeMode hides the lock overlay, the unlock panel is hidden,
        // and ShowModeInfo swaps in the play button for the current selection.
        PlayerPrefs.SetInt(ModeInfo.GetSington().FreeModeIsUnLock, 1);
        this.CheckFreeMode();
        UITween.SetTweenHide("FreeMode");
        this.ShowModeInfo();
    }

    public void UnlockXMode()
    {
        PlayerPrefs.SetInt(ModeInfo.GetSington().XModeIsUnLock, 1);
        this.CheckFreeMode();
        UITween.SetTweenHide("XMode");
        this.ShowModeInfo();
    }

    public void OnFreeMode()
    {
        
        // When unlocked, this loads Garage with IsFreeMode at 1 and IsXMode at 0, keeping the two
        // flags exclusive. It also sets FristTime, so OnPlayer later goes to Garage. When locked,
        // it opens the unlock panel instead.
        if (ModeInfo.GetSington().UnlockFreeMode())
        {
            Loading.LoadScene("Garage", "Loading");
            PlayerPrefs.SetInt("FristTime", 1);
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 1);
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsXMode, 0);
        }
        else
        {
            //관리 UI 뛰우기
            UITween.ShowTween("FreeMode");
            AnalyticsEvent.LogItemClickEvent("Free Mode");
        }
    }

    public void OnXMode()
    {
        if (ModeInfo.GetSington().UnlockXMode())
        {
            Loading.LoadScene("Garage", "Loading");
            PlayerPrefs.SetInt("FristTime", 1);
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsXMode, 1);
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 0);
        }
        else
        {
            //관리 UI 뛰우기
            UITween.ShowTween("XMode");
            AnalyticsEvent.LogItemClickEvent("XMode");
        }
    }

    public void OnXModeEnter()
    {
        // Loads Garage in X Mode without checking whether X Mode is unlocked.
        Loading.LoadScene("Garage", "Loading");
        PlayerPrefs.SetInt(ModeInfo.GetSington().IsXMode, 1);
        PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 0);
    }

    public void OnWatchAdUnlockMode()
    {
        // Completion is handled in the OnRewardAdCompleted override, which unlocks Free Mode.
        SDKManager.Instance().WatchRewardAd(this);
        AnalyticsEvent.LogUnlockGameModeClick("Free Mode", "ByWatch Ad");
    }

    public override void OnRewardAdCompleted()
    {
        this.UnlockFreeMode();
        AnalyticsEvent.LogUnlockGameModeSuccess("Free Mode", "ByWatch Ad");
    }

    public void OnrealMoneyBy()
    {
        // Bills the item named by key. Success is handled in BuySucceeded, which also unlocks Free
        // Mode.
        SDKManager.Instance().BillItem(this, key);
        AnalyticsEvent.LogUnlockGameModeClick("Free Mode", "ByDollar");
    }

    public override void BuySucceeded()
    {
        this.UnlockFreeMode();
        AnalyticsEvent.LogUnlockGameModeSuccess("Free Mode", "ByDollar");
    }

    public void CheckFreeMode()
    {
        // The lockedFreeMode and xMode objects are active exactly while their mode is locked.
        if (ModeInfo.GetSington().UnlockFreeMode())
        {
            this.lockedFreeMode.SetActive(false);
        }
        else
        {
            this.lockedFreeMode.SetActive(true);
        }

        if (ModeInfo.GetSington().UnlockXMode())
        {
            this.xMode.SetActive(false);
        }
        else
        {
            this.xMode.SetActive(true);
        }
    }

    public void ToggleSocial()
    {
        if (this.isHide)
        {
            UITween.ShowTween("Social");
            this.isHide = false;
        }
        else
        {
            UITween.HideTween("Social");
            this.isHide = true;
        }
    }

    private void SetStartType()
    {
        this.allModeButtons.Add(missionButton);
        this.allModeButtons.Add(freeRunButton);
        this.allModeButtons.Add(careerButton);
        
        // Checks run in this order: a first run or a locked X Mode picks Mission, and a locked
        // Free Mode picks FreeRun. With both modes unlocked, the last mode entered wins, checking
        // IsXMode and then IsFreeMode, and falling back to Career. Example: both unlocked, IsXMode
        // 0 and IsFreeMode 1 give FreeRun.
        if (PlayerPrefs.GetInt("FristTime", 0) == 0 && this.useFirstSelectUnlocked)
        {
            this.selectedType = ModeType.Mission;
        }
        else if (!ModeInfo.GetSington().UnlockXMode())
        {
            this.selectedType = ModeType.Mission;
        }
        else if (!ModeInfo.GetSington().UnlockFreeMode())
        {
            this.selectedType = ModeType.FreeRun;
        }
        else
        {
            if (PlayerPrefs.GetInt(ModeInfo.GetSington().IsXMode, 0) == 1)
            {
                this.selectedType = ModeType.Mission;
            }
            else if (PlayerPrefs.GetInt(ModeInfo.GetSington().IsFreeMode, 0) == 1)
            {
                this.selectedType = ModeType.FreeRun;
            }
            else
            {
                this.selectedType = ModeType.Career;
            }
        }

        if (this.selectedType == ModeType.Mission)
        {
            this.FreshModeButtonState(this.missionButton);
        }
        else if (this.selectedType == ModeType.Career)
        {
            this.FreshModeButtonState(this.careerButton);
        }
        else
        {
            this.FreshModeButtonState(this.freeRunButton);
        }
    }

    private void FreshModeButtonState(GameObject selectButton)
    {
        // Hides every mode button, then shows the selected one, so exactly one button is visible
        // afterwards.
        for (int i = 0; i < this.allModeButtons.Count; i++)
        {
            this.allModeButtons[i].SetActive(false);
        }
        selectButton.SetActive(true);

        this.ShowModeInfo();
    }

    public void MissionSelected()
    {
        this.selectedType = ModeType.Mission;
        PlayerPrefs.SetInt(lastChooseModeTye, (int)ModeType.Mission);
        this.FreshModeButtonState(this.missionButton);
        AnalyticsEvent.LogItemClickEvent("CAREER mode button");
    }

    public void FreeRunSelected()
    {
        this.selectedType = ModeType.FreeRun;
        PlayerPrefs.SetInt(lastChooseModeTye, (int)ModeType.FreeRun);
        this.FreshModeButtonState(this.freeRunButton);

        AnalyticsEvent.LogItemClickEvent("FreeRun mode button");
    }

    public void CareerSelected()
    {
        this.selectedType = ModeType.Career;
        PlayerPrefs.SetInt(lastChooseModeTye, (int)ModeType.Career);
        this.FreshModeButtonState(this.careerButton);

        AnalyticsEvent.LogItemClickEvent("MISSION mode button");
    }

    public void ShowModeInfo()
    {
        // All three panels are hidden before one is shown, so at most one of FreeMode, XMode or
        // ShowPlayButton stays visible. Career always shows the play button, FreeRun checks the
        // Free Mode unlock, and Mission falls to the last branch and checks the X Mode unlock.
        // Example: FreeRun with Free Mode locked shows "Unlock Free Run Mode Now?" and the
        // FreeMode panel.
        UITween.SetTweenHide("FreeMode");
        UITween.SetTweenHide("ShowPlayButton");
        UITween.SetTweenHide("XMode");

        if (this.selectedType == ModeType.Career)
        {
            this.describleText.text = "MISSION Mode Unlocked";
            UITween.ShowTween("ShowPlayButton");
        }
        else if (this.selectedType == ModeType.FreeRun)
        {
            if (!ModeInfo.GetSington().UnlockFreeMode())
            {
                this.describleText.text = "Unlock Free Run Mode Now?";
                UITween.ShowTween("FreeMode");
            }
            else
            {
                this.describleText.text = "Free Run Unlocked";
                UITween.ShowTween("ShowPlayButton");
            }
        }
        else
        {
            if (!ModeInfo.GetSington().UnlockXMode())
            {
                this.describleText.text = "Unlock X Mode Now?";
                UITween.ShowTween("XMode");
            }
            else
            {
                this.describleText.text = "X Mode Unlocked";
                UITween.ShowTween("ShowPlayButton");
            }
        }
    }

    public void ToggleShowpanel(bool flag = true)
    {
        // flag defaults to true, so a call with no argument opens the panel.
        if (flag)
        {

            AnalyticsEvent.LogItemShowEvent("Unlock Mode panel");
            UITween.ShowTween("ModelPanel");
        }
        else
        {

            AnalyticsEvent.LogEvent("Hide Unlock Mode panel");
            UITween.HideTween("ModelPanel");
        }

    }
    
    public void PlayButtonClicked()
    {
        // Mission runs the X Mode path through OnXMode, so a locked X Mode opens the XMode panel
        // instead of loading a scene.
        if (this.selectedType == ModeType.Career)
        {
            this.OnPlayer();
        }
        else if (this.selectedType == ModeType.Mission)
        {
            this.OnXMode();
        }
        else
        {
            this.OnFreeMode();
        }
    }
}
