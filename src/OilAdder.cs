/*
 * Keeps the fuel level in the user data, refilling one unit per interval in real time and draining
 * it while driving. Timestamps are seconds counted as day of year times 86400 plus time of day.
 * The time the next unit is due is stored in PlayerPrefs, so refills missed while the app was
 * closed are granted on the next Update. A coroutine started in Start drains fuel every 0.1 s
 * while outside code sets decreaseOil, and an empty tank posts OnBuyOil while postOnBuyOil is set.
 * GetSington creates the shared instance on a persistent GameObject.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
public class OilAdder : SDKComponent {

    public float remainAddoilTime;
    /// <summary>
    /// Time the next unit is due, in the same day-of-year seconds, mirrored from PlayerPrefs.
    /// </summary>
    double lastLifeTime;
    float oneLifeWaitTime;//一滴油量恢复时间
    /// <summary>
    /// Fuel taken per 0.1 s check: MaxOil 100 and oilUseEmptyTime 200 give 0.05, emptying the tank
    /// in 200 s of driving.
    /// </summary>
    float decreaseTime;
    public float RemainTime_24Hour;
    double futureTime_24Hour;//24小时购买油的时间
    float WaitTime_24Hour = 1000 * 3600 * 24;
    public string lastRemainTime_Oil ="lastRemainTime_Oil";
    public string realMoneyBuy_Oil = "realMoneyBuy_Oil";
    public string futureTime_24Hour_Oil = "futureTime_24Hour_Oil";
    public bool waitToAddOne = true;
    /// <summary>
    /// Set only by GetSington; an OilAdder placed in a scene does not register itself here.
    /// </summary>
    static OilAdder sington;
    public bool postOnBuyOil = true; //判断发送消息只在油箱为空时发送一次
    public float oilMax;//油箱容量
    public bool oisIsOneHunddrent;//是否100制
    void Start()
    {
        // Seconds per unit, for example 3000 s spread over 100 units is 30 s each.
        oneLifeWaitTime = Main.Sington().GetUserData().oilAddTime / Main.Sington().GetUserData().MaxOil;
        decreaseTime = Main.Sington().GetUserData().MaxOil / Main.Sington().GetUserData().oilUseEmptyTime * waitTimeToCheckDecreaseOil;
        if (Main.Sington().GetUserData().MaxOil == 100)
        {
            oisIsOneHunddrent = true;
        }

        // The first run seeds the next-due time one interval ahead, the 24-hour time and a cleared
        // purchase flag, so the Parse below finds a stored value.
        if (PlayerPrefs.GetInt("fristStart_Oil", 0) == 0)
        {
            PlayerPrefs.SetInt("fristStart_Oil", 1);
            PlayerPrefs.SetString(lastRemainTime_Oil, ((DateTime.Now.DayOfYear * 86400) + DateTime.Now.TimeOfDay.TotalSeconds + oneLifeWaitTime).ToString());
            PlayerPrefs.SetString(futureTime_24Hour_Oil, ((DateTime.Now.DayOfYear * 86400) + DateTime.Now.TimeOfDay.TotalSeconds + WaitTime_24Hour).ToString());
            PlayerPrefs.SetInt(realMoneyBuy_Oil, 0);
        }
        lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
        StartCoroutine(DecreaseOil());
        showADsFlag = true;
    }

    float waitTimeToCheckDecreaseOil = 0.1f;//每隔多少时间检查一次油并且被刷新。

    void Update(){

        if(CanUpdateOil()){
            // Seconds until the next unit: positive while waiting, negative once overdue.
            float LifeCountdown = (float)(lastLifeTime - (DateTime.Now.DayOfYear*86400 + DateTime.Now.TimeOfDay.TotalSeconds));
            // A countdown far above one interval means the year rolled over, so subtract the days
            // of last year.
            if (LifeCountdown > oneLifeWaitTime + 10)   //时间异常，修正过跨年的加一年
            {
                LifeCountdown = (float)(lastLifeTime - ((DateTime.Now.DayOfYear  * 86400) + DateTime.Now.TimeOfDay.TotalSeconds) - (DateTime.IsLeapYear(DateTime.Now.Year - 1) ? 366 : 365) * 86400);
            } 
            // More than one interval overdue, for example after the app was closed: grant all
            // missed units at once, the one due at zero included, and keep the time already waited
            // towards the next.
            if (LifeCountdown < -oneLifeWaitTime)
            {
                // With a 60 s interval and a countdown of -150, count is 2 + 1 = 3, and the next
                // unit falls due at now - 150 + 180, 30 s from now.
                int count =(int) Mathf.Abs(LifeCountdown / oneLifeWaitTime) + 1;
                AddPlayerLife(count);
                PlayerPrefs.SetString(lastRemainTime_Oil, ((DateTime.Now.DayOfYear * 86400) + DateTime.Now.TimeOfDay.TotalSeconds + LifeCountdown + count * (double)oneLifeWaitTime).ToString());
                lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
            }else
            {
                if (LifeCountdown <= 0)
                {
                    AddPlayerLife(1);
                    PlayerPrefs.SetString(lastRemainTime_Oil, ((DateTime.Now.DayOfYear * 86400) + DateTime.Now.TimeOfDay.TotalSeconds + oneLifeWaitTime).ToString());
                    lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
                }
                remainAddoilTime = (Main.Sington().GetUserData().MaxOil - Main.Sington().GetUserData().gameOil) * oneLifeWaitTime + LifeCountdown;
            }
        }else{//不满足自动加回油的条件时，只会显示加满油箱的时间
            remainAddoilTime = (Main.Sington().GetUserData().MaxOil - Main.Sington().GetUserData().gameOil) * oneLifeWaitTime;
            float LifeCountdown = (float)(lastLifeTime - (DateTime.Now.DayOfYear * 86400 + DateTime.Now.TimeOfDay.TotalSeconds));
            if (LifeCountdown <= 0)
            {
                // While refilling is off, the due time is pushed forward instead of left to age,
                // so no backlog of units builds up to be granted once refilling resumes.
                PlayerPrefs.SetString(lastRemainTime_Oil, ((DateTime.Now.DayOfYear * 86400) + DateTime.Now.TimeOfDay.TotalSeconds + oneLifeWaitTime).ToString());
                
                lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
            }
        }
    }

    /// <summary>
    /// Reads the stored fuel under the gameoil key, falling back to MaxOil. On a 100-unit tank that
    /// value is already a percentage; otherwise it is scaled, so 25 of 50 gives 50.
    /// </summary>
    public float OilPesent(){//获取百分之油量，后续UI显示以此完成
        if (oisIsOneHunddrent)
        {
            return PlayerPrefs.GetFloat(gameoil, Main.Sington().GetUserData().MaxOil);
        }else
        return 100 * (PlayerPrefs.GetFloat(gameoil, Main.Sington().GetUserData().MaxOil) / Main.Sington().GetUserData().MaxOil);
        
    }

    public bool OilIsFull(){
        if(PlayerPrefs.GetFloat(gameoil, Main.Sington().GetUserData().MaxOil)>= Main.Sington().GetUserData().MaxOil){
            return true;
        }else
        return false;
    }

    public bool CanAddOil(){
        // Reads the flag through the shared instance's key name. A set flag allows refills in any
        // scene; otherwise they are blocked in scenes whose name contains ingame.
        if (PlayerPrefs.GetInt(GetSington().realMoneyBuy_Oil) == 1)
        {
            return true;//reflect the change imediately
        }
        else
        if (Application.loadedLevelName.Contains("ingame") == true)
        {
            return false;
        }else
        return true;
    }

    public bool CanUpdateOil(){
        // In a scene whose name contains ingame, IsInFreeMode or IsInXMode stops the timed refill;
        // otherwise it runs whenever fuel is below MaxOil.
        if(Application.loadedLevelName.Contains("ingame") == true){

            if (ModeInfo.GetSington().IsInFreeMode() || ModeInfo.GetSington().IsInXMode())
            {
                return false;
            }
        }
        if(Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil){
            return true;
        }else
        return false;
    }

    public void AddPlayerLife(float i)
    {
        // Adds up to MaxOil and no further: 98 plus 5 with a cap of 100 gives 100. Nothing is
        // added when CanAddOil refuses or the tank is full.
        if (CanAddOil() && Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil)
        {
            if (Main.Sington().GetUserData().gameOil + i < Main.Sington().GetUserData().MaxOil)
            {
                Main.Sington().GetUserData().gameOil += i;
            }else
            Main.Sington().GetUserData().gameOil = Main.Sington().GetUserData().MaxOil;
        }
    }

    public void WatchADsdPlayerLife(float i)
    {
        // The same capped add as AddPlayerLife without the CanAddOil check, so reward fuel is
        // granted in any scene.
        if (Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil)
        {
            if (Main.Sington().GetUserData().gameOil + i < Main.Sington().GetUserData().MaxOil)
            {
                Main.Sington().GetUserData().gameOil += i;
            }
            else
                Main.Sington().GetUserData().gameOil = Main.Sington().GetUserData().MaxOil;
        }
    }

    public void DecreasePLayerLife(float i)
    {
        if (PlayerPrefs.GetInt(realMoneyBuy_Oil) == 0)//realMoneyBuyOil 24 hours true
        {
            if (Main.Sington().GetUserData().gameOil > 0)
            {
                // The subtraction is not clamped, so 0.03 minus 0.05 reads -0.02 until the next
                // call sets it to 0 and raises OnBuyOil.
                Main.Sington().GetUserData().gameOil -= i;
            }
            else
            {
                Main.Sington().GetUserData().gameOil = 0;
                if (postOnBuyOil)
                {
                    postOnBuyOil = false;
                    if (showADsFlag)
                    {
                        showADsFlag = false;
                    }
                    Invoke("DelayPost", 0.1f);//保证收到消息后才为false,因为最后一次减为负数之前。已经设置为false，则收不到消息了
                }
            }
        }
    }

    public void DelayPost(){
        NotificationCenter.DefaultCenter.PostNotification(this, "OnBuyOil");
        decreaseOil = false;
    }

    public float DecreaseOilPerSecond = 20;//暂时无用
    
    IEnumerator DecreaseOil(){
        // Each pass waits 0.1 s, drains if decreaseOil is set, then starts a fresh copy of itself,
        // so the loop lasts as long as this component can run coroutines.
        yield return new WaitForSeconds(waitTimeToCheckDecreaseOil);
        if (decreaseOil)
        {
            DecreasePLayerLife(decreaseTime);
        }
        StartCoroutine(DecreaseOil());
    }


    public bool decreaseOil;
    public bool showADsFlag = true;
    public string gameoil = "UserData_gameOil";


    public void SetTime(Text text, float time) {
        // Under an hour the time shows as mm:ss, so 125.7 s reads 02:05. Longer spans use
        // TimeSpan's hh:mm:ss, where Hours drops whole days, so 90000 s reads 01:00:00.
        if (time < 60 * 60)
        {
            int min = (int)(time / 60);
            int sec = (int)(time - min * 60);
            text.text = "" + min.ToString("00") + ":" + sec.ToString("00");
        }
        else
        {
            TimeSpan ts = TimeSpan.FromSeconds(time);
            text.text = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
        }
    }

    public static OilAdder GetSington(){
        // Created on first use on a GameObject kept across scene loads, so every caller shares one
        // timer and one drain coroutine.
        if (sington == null){
            var go = new GameObject();
            go.name = "OilAdderSington";
            DontDestroyOnLoad(go);
            sington = go.AddComponent<OilAdder>();
        }
        return sington;
    }
}
