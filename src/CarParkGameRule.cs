/*
 * Runs one parking or driving session and decides how it ends. Start reads the current level and
 * mode and spawns the level prefab and the chosen vehicle from Resources. It points the follow
 * camera at the vehicle and counts the MissionPoint-tagged objects. Update counts the timer down
 * in story levels and up in free or X mode. Named notifications drive camera switches, control
 * locking and the win, timeout, goods-loss and crash endings, each of which ends by pausing
 * through TimeManager.scale and opening a panel on uiCtrl. isFail is the shared flag that stops
 * the timeout and goods-loss endings once a session has ended, and the static single field gives
 * other scripts this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;
using DarkTonic;
using UnityEngine.UI;
using UnityEngine.Events;

public class CarParkGameRule : MonoBehaviour
{
	/// <summary>
	/// In story levels this holds the seconds left, loaded from the level data and counted down. In
	/// free and X mode it holds the elapsed seconds, counted up from 1. ShowWinUI scores stars and
	/// the time bonus from it.
	/// </summary>
	public float time = 100;
	public float hp = 3;
	public int level = 1;
	public SmoothFollow followCamera;
	public GameObject player;
	public RCCCarControllerV2 userCar;
	public string[] cameraList;
	public CarParkUICtrl uiCtrl;
	/// <summary>
	/// Index into cameraList. CameraNextChange wraps it at the list length and saves it to
	/// PlayerPrefs "NowCamera".
	/// </summary>
	public int nowCameraIndex;
	public bool loadExcelData;
	/// <summary>
	/// Set by every ending, including MissionComplete, so a win also blocks a later timeout or
	/// goods-loss message.
	/// </summary>
	public bool isFail;
	/// <summary>
	/// Mission points still to visit. Each BusPeopleGoInOver lowers it by one, and at zero
	/// finalPoint is activated.
	/// </summary>
	public int missionCount;
	public GameObject finalPoint;
	/// <summary>
	/// Last totleGoods reported by a GoodTriger. ShowGoodLoseOver reads it again after a delay.
	/// </summary>
	int nowGoods;
	/// <summary>
	/// Star thresholds copied from the level data by DetactTime.
	/// </summary>
	float s1Time;
	float s2Time;
	float s3Time;

	public BusObjects busObjects;
	/// <summary>
	/// Assigned in Awake, so other components' Start methods can already reach it.
	/// </summary>
	public static CarParkGameRule single;

	/// <summary>
	/// When false, CameraNextChange does nothing.
	/// </summary>
	public bool canChange = true;

	public Text musicText;

	[Header("----EditorLevel----")]
	public bool EditorLevel;

	public XModeManager xmode;

	/// <summary>
	/// Only loaded for story levels. ShowWinUI reads it for stars and bonuses.
	/// </summary>
	GameDataEditor.GDELevelDataData leveldate;

	/// <summary>
	/// Playlist step counter for ChangeMusic, kept between 0 and 10.
	/// </summary>
	int musicNumber;

	/// <summary>
	/// True while the music is off and the "MusicButon" tween is shown.
	/// </summary>
	public bool lightMusicButton = true;

	/// <summary>
	/// Reward nodes picked up in this session; it is passed to the result panel together with the
	/// matching rate.
	/// </summary>
	public int freeModeNum;
	public int freeModeRate = 10;

	public int XModeRate = 100;

	/// <summary>
	/// Trailer deliveries and their summed X mode rewards, shown on the result panel.
	/// </summary>
	public int trailerNum;
	public int trailerTotal;


	/// <summary>
	/// Money collected from reward nodes in this session, shown on the result panel.
	/// </summary>
	public int gotmoney;

	public UnityEvent changeAction;

	public UnityEvent noWatchAction;

	public UnityEvent unloadTraillerAction;

	void Awake ()
	{
		single = this;
		SDKManager.Instance ().ShowInterstitialAds (SDKManager.InterstitialAdsType.InterstitialAd);
	}

	public  void ShowADs ()
	{
		if (Main.Sington ().GetUserData ().nowlevel == 1 && !ModeInfo.GetSington ().IsInFreeMode ())
		{
			SDKManager.Instance ().ShowInterstitialAds (SDKManager.InterstitialAdsType.InterstitialAd);
			return;
		} else
		{
			SDKManager.Instance ().ShowInterstitialAds (SDKManager.InterstitialAdsType.InterstitialAd);
		}
	}


	void OnDestroy ()
	{
		MasterAudio.StopAllOfSound ("Slime_Flow_Loop");
	}

	void Start ()
	{
		level = Main.Sington ().GetUserData ().nowlevel;
		NotificationCenter.DefaultCenter.AddObserver (this, "ParkComplete");
		NotificationCenter.DefaultCenter.AddObserver (this, "BusPeopleGoInOver");
		NotificationCenter.DefaultCenter.AddObserver (this, "MissionComplete");
		NotificationCenter.DefaultCenter.AddObserver (this, "OutSide");

		NotificationCenter.DefaultCenter.AddObserver (this, "GoodChange");
		// Delayed so that PlayMusic runs after this Start has spawned the vehicle, because
		// ChangeMusic reads userCar.
		Invoke ("PlayMusic", 0.1f);
		if (ModeInfo.GetSington ().IsInFreeMode () || ModeInfo.GetSington ().IsInXMode ())
		{
			EditorLevel = true;
		}
		else
			EditorLevel = false;
		// create level data
		if (!EditorLevel)
		{
			leveldate = Main.Sington ().GetNowLevelData (level);
			Instantiate (Resources.Load ("Level/Level" + Main.Sington ().GetUserData ().nowlevel));

			time = leveldate.Time;

			StartCoroutine (DetactTime ());
		} else
		{
			if (ModeInfo.GetSington ().IsInFreeMode ())
			{
				Instantiate (Resources.Load ("Level/FreeMode"));
			}
			if (ModeInfo.GetSington ().IsInXMode ())
			{
				// With both flags 0 the first X mode layout loads; with isaddxmode2 at 1 the
				// second loads. With isaddxmode at 1 and isaddxmode2 at 0, no X mode level is
				// spawned.
				if (PlayerPrefs.GetInt ("isaddxmode") == 0 && PlayerPrefs.GetInt ("isaddxmode2") == 0)
				{
					Instantiate (Resources.Load ("Level/XMode"));
				} else if (PlayerPrefs.GetInt ("isaddxmode2") == 1)
				{
					Instantiate (Resources.Load ("Level/XMode2"));
				}
			}
			// Starting at a positive value keeps the timeout check in Update from firing, since
			// this timer only grows.
			time = 1f;
		}
		GameObject go2 = Instantiate (Resources.Load ("Bus/" + Main.Sington ().GetUserData ().nowcar)) as GameObject;
		userCar = go2.GetComponent<RCCCarControllerV2> ();
		busObjects = go2.GetComponent<BusObjects> ();
		followCamera.target = go2.transform;
		// Counted after the level prefab is instantiated, so that prefab's mission points are
		// included.
		missionCount = GameObject.FindGameObjectsWithTag ("MissionPoint").Length;
		OverrideLanvozaCamera[] overridelist = go2.GetComponents<OverrideLanvozaCamera> ();
		for (int i = 0; i < overridelist.Length; i++)
		{
			overridelist [i].OverrideTargetData (followCamera);
		}
		if(ModeInfo.GetSington ().IsInFreeMode())
		{
			AnalyticsEvent.LogEvent("enter free mode ");
		}
		if(ModeInfo.GetSington ().IsInXMode())
		{
			AnalyticsEvent.LogEvent("enter x Mode");
		}
	}

	/// <summary>
	/// Waits frame by frame until the countdown reaches each threshold in turn, then plays a star
	/// tween and shows the next threshold. With g3st 60, g2st 40 and g1st 20, bestTime reads 01:00,
	/// then 00:40 from 60 s on, then 00:20 from 40 s on.
	/// </summary>
	IEnumerator DetactTime ()
	{
		s1Time = leveldate.g1st;
		s2Time = leveldate.g2st;
		s3Time = leveldate.g3st;
		uiCtrl.bestTime.text = uiCtrl.GetTimeString (s3Time);
		while (time > s3Time)
		{
			yield return null;
		}
		UITween.ShowTween ("BestStar1");
		uiCtrl.bestTime.text = uiCtrl.GetTimeString (s2Time);
		while (time > s2Time)
		{
			yield return null;
		}
		UITween.ShowTween ("BestStar2");
		uiCtrl.bestTime.text = uiCtrl.GetTimeString (s1Time);
		while (time > s1Time)
		{
			yield return null;
		}
		UITween.ShowTween ("BestStar3");
		uiCtrl.bestTime.text = uiCtrl.GetTimeString (s1Time);
	}

	void ShowTip1 ()
	{
		Instantiate (Resources.Load ("Tip1"));
	}

	void ShowTip2 ()
	{
		Instantiate (Resources.Load ("Tip2"));
	}

	void PlayMusic ()
	{
		nowCameraIndex = 0;
		if (ModeInfo.GetSington ().IsInXMode ())
		{
			cameraList [nowCameraIndex] = "Camera3";
		} else
		{
			cameraList [nowCameraIndex] = "Camera1";
		}
		followCamera.ChangeCameraByName (cameraList [nowCameraIndex]);
		ChangeMusic ();
	}

	void Update ()
	{
		// Story levels count down and stop once time is at or below zero. The final frame can
		// leave time slightly negative.
		if (!EditorLevel)
		{
			if (time > 0)
				time -= Time.deltaTime;
		} else
		{
			time += Time.deltaTime;
		}
		// isFail makes the timeout fire only once, and it also stops a timeout after a crash,
		// after losing the goods or after the mission is complete.
		if (time <= 0 && !isFail)
		{
			isFail = true;
			uiCtrl.ShowInfo ("Time Out!");
			// The fail panel opens one second later, so "Time Out!" is shown first.
			DOVirtual.DelayedCall (1, ShowFail);
			DarkTonic.MasterAudio.MasterAudio.PlaySound ("TimeOut");
		}
	}

	/// <summary>
	/// Shared by all failure endings: it shows an ad, pauses the game and opens the fail panel.
	/// </summary>
	void ShowFail ()
	{
		ShowADs ();
		TimeManager.scale = 0;
		uiCtrl.OpenFail ();
	}

	/// <summary>
	/// Locks control during the parking view. BusPeopleGoInOver gives control back.
	/// </summary>
	void ParkComplete (NotificationCenter.Notification note)
	{
		followCamera.ChangeCameraByName ("Camera2");
		userCar.canControl = false;
	}

	void OutSide (NotificationCenter.Notification note)
	{
		followCamera.ChangeCameraByName ("Dead");
		userCar.canControl = false;
		// isFail is checked before it is set, so repeated OutSide notifications schedule the crash
		// ending only once.
		if (!isFail)
		{
			Invoke ("ShowOutSideOver", 1.5f);
		}
		TimeManager.scale = 0.5f;
		// Raises the rigidbody's centre of mass 5 units, which makes the vehicle tip easily.
		userCar.GetComponent<Rigidbody> ().centerOfMass = new Vector3 (0, 5, 0);
		isFail = true;
	}

	void GoodChange (NotificationCenter.Notification note)
	{
		nowGoods = ((GoodTriger)note.sender).totleGoods;
		// Shows the goods as remaining/total, for example "3/5".
		uiCtrl.FreashGoodData ("" + ((GoodTriger)note.sender).totleGoods + "/" + ((GoodTriger)note.sender).goods.Length);
		if (nowGoods == 0 && !isFail)
		{
			// ShowGoodLoseOver checks again after one second, so a count that is no longer zero by
			// then does not fail the level.
			Invoke ("ShowGoodLoseOver", 1.0f);
		}
	}

	void ShowGoodLoseOver ()
	{
		if (nowGoods == 0 && !isFail)
		{
			isFail = true;
			uiCtrl.ShowInfo ("All the goods lost!");
			DOVirtual.DelayedCall (2f, ShowFail);
			MasterAudio.PlaySound ("TimeOut");
		}
	}

	void ShowOutSideOver ()
	{
		TimeManager.scale = 0.5f;
		uiCtrl.ShowInfo ("Your vehicle crashed!");
		DOVirtual.DelayedCall (2f, ShowFail);
		MasterAudio.PlaySound ("TimeOut");
	}

	void BusPeopleGoInOver (NotificationCenter.Notification note)
	{
		// Restores control and the camera the player had chosen before ParkComplete switched to
		// Camera2.
		userCar.canControl = true;
		followCamera.ChangeCameraByName (cameraList [nowCameraIndex]);

		missionCount--;
		if (missionCount == 0)
		{
			finalPoint.SetActive (true);
		}
		if (Main.Sington ().GetUserData ().nowlevel == 1)
		{
			Invoke ("ShowTip2", 1);
		}
	}

	void MissionComplete (NotificationCenter.Notification note)
	{
		// Setting isFail here stops the timer from producing a timeout while the win sequence
		// plays.
		isFail = true;
		TimeManager.scale = 0.5f;
		// Mutes the vehicle's own audio sources before the completion sound plays.
		this.userCar.gameObject.transform.FindChild ("All Audio Sources").gameObject.SetActive (false);
		MasterAudio.StopAllPlaylists ();
		MasterAudio.PlaySound ("LevelComplete");
		DOVirtual.DelayedCall (2f, ShowWinUI);
	}

	void ShowWinUI ()
	{
		ShowADs ();
		TimeManager.scale = 0;
		uiCtrl.OpenWin ();
		UITween.SetTweenHide ("winOver");
		UITween.SetTweenHide ("Star1");
		UITween.SetTweenHide ("Star2");
		UITween.SetTweenHide ("Star3");
		// Each threshold that the remaining time exceeds gives a star and adds 0.3 s to the
		// winOver delay. With g1st 20, g2st 40, g3st 60 and time 45, Star1 and Star2 show,
		// starsInfo is 2 and delay is 1.6.
		int starsInfo = 0;
		float delay = 1;
		if (time > leveldate.g1st)
		{
			delay += 0.3f;
			UITween.ShowTween ("Star1");
			starsInfo++;
		}

		if (time > leveldate.g2st)
		{
			UITween.ShowTween ("Star2");
			delay += 0.3f;
			starsInfo++;
		}

		if (time > leveldate.g3st)
		{
			UITween.ShowTween ("Star3");
			delay += 0.3f;
			starsInfo++;
		}
		int starsBonus = 0;
		int starsGet = 0;
		// Only stars beyond the stored best earn money. With nowStars 1 and money 50, 2 stars give
		// starsGet 1 and starsBonus 50. With exmoney 2 and time 45 the time bonus is 90, so 140 is
		// added to the user's money.
		if (starsInfo > leveldate.nowStars)
		{
			starsGet = starsInfo - leveldate.nowStars;
			starsBonus = (starsInfo - leveldate.nowStars) * leveldate.money;
			leveldate.nowStars = starsInfo;
		}


		// Unlocks the next level on any win, whatever the star count.
		Main.Sington ().GetNowLevelData (Main.Sington ().GetUserData ().nowlevel + 1).isunlcok = true;
		uiCtrl.SetWinInfo (starsBonus, (int)(time * leveldate.exmoney), "x" + starsGet + "    x" + leveldate.money, "x" + (int)time + "    x" + leveldate.exmoney);
		Main.Sington ().GetUserData ().money += starsBonus + (int)(time * leveldate.exmoney);
		DOVirtual.DelayedCall (delay, () => { UITween.ShowTween("winOver"); });
		UITween.HideTween ("RateOver");
		// The rating prompt starts half a second after winOver. RateOver is only shown from its
		// completion callback.
		DOVirtual.DelayedCall (delay + 0.5f, () =>
		{
			RatemeLevelHandler.GetInstance ().CompleteLevel (level.ToString (), () =>
			{
				UITween.ShowTween ("RateOver");
			});
		});
	}

	[ContextMenu("AddLevelId")]
	public void AddLevelId ()
	{
		// Editor context-menu action that reports a random level id to the rating handler.
		RatemeLevelHandler.GetInstance ().CompleteLevel (UnityEngine.Random.Range(int.MinValue,int.MaxValue).ToString(), () =>
		{
			MessageBox.ShowTip ("Show Button", "OK", null);
		});

	}

	void HitSomeThing (NotificationCenter.Notification note)
	{

	}

	/// <summary>
	/// Shows the outside vehicle model and the bus info again, undoing the inside view.
	/// </summary>
	public void CarChangeToNormal ()
	{
		if (userCar.gameObject.GetComponent<BusObjects> ().outsideBusObject != null)
		{
			busObjects.outsideBusObject.SetActive (true);
			busObjects.insideBusObject.SetActive (false);
			UITween.ShowTween ("BusInfoShow");
		}
	}

	/// <summary>
	/// Cycles to the next camera. It is ignored while the car cannot be controlled or canChange is
	/// false. "FristCamera" swaps the vehicle to its inside model, and every other camera swaps it
	/// back to the outside model.
	/// </summary>
	public void CameraNextChange ()
	{
		if (!userCar.canControl)
			return;
		if (!canChange)
		{
			return;
		}

		nowCameraIndex++;
		if (nowCameraIndex == cameraList.Length)
			nowCameraIndex = 0;
		if (cameraList [nowCameraIndex] == "FristCamera")
		{
			Debug.Log ("FristCamera");
			if (userCar.gameObject.GetComponent<BusObjects> ().outsideBusObject != null)
			{
				busObjects.outsideBusObject.SetActive (false);
				busObjects.insideBusObject.SetActive (true);
				UITween.HideTween ("BusInfoShow");
			}
		} else
		{

			if (userCar.gameObject.GetComponent<BusObjects> ().outsideBusObject != null)
			{
				busObjects.outsideBusObject.SetActive (true);
				busObjects.insideBusObject.SetActive (false);
				UITween.ShowTween ("BusInfoShow");
			}
		}
		PlayerPrefs.SetInt ("NowCamera", nowCameraIndex);
		followCamera.ChangeCameraByName (cameraList [nowCameraIndex]);

	}


	public void ChangeBackCameraFar ()
	{
	}

	public void ChangeBackCameraNear ()
	{

	}

	public void ChangeBackCameraAngle45 ()
	{
	}

	public void ChangeBackCameraAngle0 ()
	{
	}

	/// <summary>
	/// Ignored while control is locked, such as after parking or crashing.
	/// </summary>
	public void ShowPause ()
	{
		if (!userCar.canControl)
			return;
		SDKManager.Instance ().ShowInterstitialAds (SDKManager.InterstitialAdsType.InterstitialAd);

		TimeManager.scale = 0;
		uiCtrl.OpenPause ();
	}

	public void HidePause ()
	{
		TimeManager.scale = 1;
		uiCtrl.ClosePause ();
	}

	public void OnMenu ()
	{
		TimeManager.scale = 1;
		Loading.LoadScene ("Cover");
	}

	/// <summary>
	/// Ends a free or X mode session: it stops all audio, pauses, and fills the result panel with
	/// node count, rate, money and trailer totals. In story levels the result panel opens without
	/// that info.
	/// </summary>
	public void OnExit ()
	{
		if (!userCar.canControl)
			return;
		this.userCar.gameObject.transform.FindChild ("All Audio Sources").gameObject.SetActive (false);
		MasterAudio.StopMixer ();
		MasterAudio.StopAllPlaylists ();
		MasterAudio.PlaySound ("LevelComplete");
		TimeManager.scale = 0;

		SDKManager.Instance ().ShowInterstitialAds (SDKManager.InterstitialAdsType.InterstitialAd);
		uiCtrl.OpenResult ();
		if (ModeInfo.GetSington ().IsInFreeMode ())
		{
			uiCtrl.SetResultInfo (freeModeNum, freeModeRate, gotmoney,trailerNum,trailerTotal);

		}

		if (ModeInfo.GetSington ().IsInXMode ())
		{
			uiCtrl.SetResultInfo (freeModeNum, XModeRate, gotmoney,trailerNum,trailerTotal);
		}
	}


	public void OnLevelSelect ()
	{
		TimeManager.scale = 1;
		Loading.LoadScene ("Garage");

	}

	public void OnReset ()
	{
		TimeManager.scale = 1;
		// Reloads the scene that is currently open.
		Loading.LoadScene (Application.loadedLevelName);
	}

	public void OnNextLevel ()
	{
		TimeManager.scale = 1;
		// The level number is raised before the garage loads, so the next session starts on the
		// following level.
		Main.Sington ().GetUserData ().nowlevel++;
		Loading.LoadScene ("Garage");
	}

	/// <summary>
	/// Each press shows the current step as "MUSIC n" and then advances it. Steps 1 to 10 pick a
	/// random clip from the playlist for the vehicle or mode. The eleventh press resets to 0 and
	/// stops the music. For example, with musicNumber 10 the label reads "MUSIC 11", then music
	/// stops.
	/// </summary>
	public void ChangeMusic ()
	{
		musicText.text = "MUSIC " + (musicNumber + 1);
		musicNumber++;
		if (musicNumber == 11)
		{
			musicNumber = 0;
			MasterAudio.StopAllPlaylists ();

			UITween.ShowTween ("MusicButon");
			lightMusicButton = true;
			userCar.GetComponent<CarMachineCtrl> ().radioui.StopPlay ();

		} else
		{
			// Vehicle "car9" always uses its own playlist, whatever the mode.
			if (Main.Sington ().GetUserData ().nowcar != "car9")
			{
				if (ModeInfo.GetSington ().IsInXMode ())
				{
					MasterAudio.ChangePlaylistByName ("XMode");
				} else if (ModeInfo.GetSington ().IsInFreeMode ())
				{
					MasterAudio.ChangePlaylistByName ("FreeMode");
				} else
				{
					MasterAudio.ChangePlaylistByName ("InGame");
				}
			} else
			{
				MasterAudio.ChangePlaylistByName ("car9");
			}
			MasterAudio.TriggerRandomPlaylistClip ();
			if (lightMusicButton)
			{
				UITween.HideTween ("MusicButon");
				lightMusicButton = false;
				// The radio display starts only when music volume is not zero.
				if (PersistentAudioSettings.MusicVolume != 0)
					userCar.GetComponent<CarMachineCtrl> ().radioui.StartPlay ();
			}
		}
	}

	public void OnFreeModeCheckPointEnter ()
	{
		// Unity's int Range excludes the maximum, so the reward is 100 to 200.
		int reward = UnityEngine.Random.Range (100, 201);
		uiCtrl.ShowReward (reward);
	}

	/// <summary>
	/// In free mode a node pays 100 money; otherwise it pays 10 gold. Both add to freeModeNum and
	/// gotmoney.
	/// </summary>
	public void FreeModeGetRewardNode ()
	{
		if (ModeInfo.GetSington ().IsInFreeMode ())
		{
			freeModeNum++;
			gotmoney += 100;
			uiCtrl.ShowReward (100);
			MasterAudio.PlaySound ("Buy");
		} else
		{
			freeModeNum++;
			gotmoney += 10;
			uiCtrl.ShowGoldReward (10);
			MasterAudio.PlaySound ("Buy");
		}
	}

	public void CarDead ()
	{
		Invoke ("DeadAndSetCameraFix", 1);
	}

	/// <summary>
	/// Parks the camera on a new empty object placed at the car's pose, so it stops following the
	/// vehicle, then runs the crash ending.
	/// </summary>
	void DeadAndSetCameraFix ()
	{
		GameObject cameraFix = new GameObject ();
		cameraFix.transform.position = userCar.transform.position;
		cameraFix.transform.eulerAngles = userCar.transform.eulerAngles;
		followCamera.target = cameraFix.transform;
		followCamera.ChangeCameraByName ("CarBack");

		ShowOutSideOver ();
	}


	public void WatchChangeVehicle ()
	{
		changeAction.Invoke ();
	}

	/// <summary>
	/// If the player declines the vehicle change while in the inside view, the camera moves on to
	/// an outside view.
	/// </summary>
	public void OnCloseChange ()
	{
		Debug.Log ("set text hide in game script");
		noWatchAction.Invoke ();
		if (single.cameraList [single.nowCameraIndex] == "FristCamera")
		{

			single.CameraNextChange ();
		}
	}

	/// <summary>
	/// Fires the unload event, restores the outside model, then stops the vehicle and locks its
	/// control.
	/// </summary>
	public void UnloadTraillerAction ()
	{
		if (unloadTraillerAction != null)
		{
			unloadTraillerAction.Invoke ();
		}

		this.CarChangeToNormal ();
		CarParkGameRule.single.userCar.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		single.userCar.canControl = false;
	}

	public void GetXModeReward ()
	{
		uiCtrl.ShowGoldReward (XModeManager.instance.loaderReward);
		trailerNum++;
		trailerTotal += XModeManager.instance.loaderReward;
	}

	public  void RestarButtonClicked ()
	{
		XModeManager.instance.InitialEnterPosition ();
		this.userCar.GetComponent<Rigidbody> ().velocity = Vector3.zero;
	}

	/// <summary>
	/// Hides the on-screen driving controls while the car cannot be controlled.
	/// </summary>
	public void DetectControlState ()
	{
		if (this.uiCtrl.controlRoots!=null)
		{
			bool isControlEnable = this.userCar.GetComponent<RCCCarControllerV2> ().canControl;
			uiCtrl.ToggleControlRoot (isControlEnable);
		}
	}
}
