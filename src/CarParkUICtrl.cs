/*
 * Drives the in-game HUD for CarParkGameRule. Every frame it writes the session timer as mm:ss and
 * shows info messages. It opens the pause, win, fail and result panels through named UITween
 * entries and fills their bonus texts. Reward pop-ups play an animation and add money or gold to
 * the user data only when the animation time has passed. In free or X mode, Start pauses the game
 * one second in and shows the mode tip for three seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using DG.Tweening;

public class CarParkUICtrl : MonoBehaviour
{
	public CarParkGameRule gameRule;
	public Text gameTimeText;
	public Text goodText;
	public Text infoText;
	public Text infoText_GameOver;
	public GameObject pause;
	public GameObject win;
	public GameObject fail;
	public GameObject result;
	public Text starBonue;
	public Text timeBonus;
	public Text totalBonus;
	public Text starInfo;
	public Text timeInfo;
	public Text freeBonue;
	public Text freeTotalInfo;
	public Text traillerBonue;
	public Text traillerTotalInfo;
	public Text bestTime;

	public Text cashAnimText;
	public GetRewardAnim cashAnim;

	public Text goldAnimText;
	public GetRewardAnim goldAnim;

	public GameObject blackmask;
	public bool isShowFail;
	public GameObject[] ctrls;

	CarMachineCtrl userCarMachineCtrl;
	/// <summary>
	/// Caches the vehicle's CarMachineCtrl and fetches it again when the cache is empty or the
	/// vehicle object has changed. It returns that component's ControlObject, or null when the
	/// vehicle has no such component.
	/// </summary>
	public GameObject controlRoots
	{
		get
		{
			if(userCarMachineCtrl == null || userCarMachineCtrl.gameObject != CarParkGameRule.single.userCar.gameObject)
			{
				userCarMachineCtrl =  CarParkGameRule.single.userCar.GetComponent<CarMachineCtrl> ();
			}
			return userCarMachineCtrl != null?userCarMachineCtrl.ControlObject:null;
		}
	}
	public Button unloadButton;

	public Button restartButton;

	public GameObject []hideUI;
	void Start ()
	{
		GameObject.Destroy (blackmask, balcktime);
		// Applies the saved "CtrlType" to every control UI two seconds after start.
		base.Invoke ("FreashCtrl", 2);
		DOVirtual.DelayedCall (1, () =>
		{
			if (ModeInfo.GetSington ().IsInFreeMode () || ModeInfo.GetSington ().IsInXMode ())
			{
				TimeManager.scale = 0;
				if (ModeInfo.GetSington ().IsInFreeMode ())
				{
					UITween.ShowTween ("FreeModeTip");
				} else
				{
					UITween.ShowTween ("FreeModeTip2");
				}

				DOVirtual.DelayedCall (3, () =>
				{
					if (ModeInfo.GetSington ().IsInFreeMode ())
					{
						UITween.SetTweenHide ("FreeModeTip");
					} else
					{
						UITween.SetTweenHide ("FreeModeTip2");
					}
					TimeManager.scale = 1;
				});
			}
		});
	}

	public float balcktime = 2;

	public void OpenPause ()
	{
		pause.SetActive (true);
		UITween.ShowTween ("Pause");
	}

	public void OnFreeTip ()
	{
		if (ModeInfo.GetSington ().IsInFreeMode ())
		{
			UITween.SetTweenHide ("FreeModeTip");
		} else
		{
			UITween.SetTweenHide ("FreeModeTip2");
		}
		TimeManager.scale = 1;
	}

	public void ClosePause ()
	{
		FreashCtrl ();
		UITween.HideTween ("Pause");
		DOVirtual.DelayedCall (1, () => { pause.SetActive (false); });
	}

	/// <summary>
	/// isShowFail keeps the fail panel from being opened a second time.
	/// </summary>
	public void OpenFail ()
	{
		if (!isShowFail)
		{
			fail.SetActive (true);
			UITween.ShowTween ("Fail");
			isShowFail = true;
		}
	}

	public void FreashCtrl ()
	{
		CarControlUI[] allui = FindObjectsOfType<CarControlUI> ();
		for (int i = 0; i < allui.Length; i++)
		{
			allui [i].ChangeCtrl (PlayerPrefs.GetInt ("CtrlType"));
		}

	}

	public void OpenWin ()
	{
		win.SetActive (true);
		UITween.ShowTween ("win");
	}

	public void OpenResult ()
	{
		// Hides the pause tween first, since the result can be opened from the pause menu.
		if (pause.activeInHierarchy)
		{
			UITween.SetTweenHide ("Pause");
		}
		result.SetActive (true);
		UITween.ShowTween ("Result");
	}

	/// <summary>
	/// Truncates to whole minutes and seconds: 125.7 gives "02:05".
	/// </summary>
	public string GetTimeString (float mtime)
	{
		int min = (int)(mtime / 60);
		int second = (int)(mtime - (min * 60));
		string Min = min.ToString ("00");
		string Second = second.ToString ("00");
		return Min + ":" + Second;

	}

	public void SetWinInfo (int starB, int timeB, string starsinfoB, string timeinfoB)
	{
		starBonue.text = "" + starB;
		timeBonus.text = "" + timeB;
		totalBonus.text = "" + (starB + timeB);
		starInfo.text = starsinfoB;
		timeInfo.text = timeinfoB;
	}

	public void SetResultInfo (int guideNum, int guideInt, int guideTotl, int trailer =0, int target =0 )
	{
		freeBonue.text = "x" + guideNum + "    x" + guideInt;
		freeTotalInfo.text = "" + guideTotl;
		// Trailer fields are optional; scenes without them only show the reward-node figures.
		if(traillerBonue !=null)
		{
			traillerBonue.text = ""+trailer;
			traillerTotalInfo.text =""+target;
		}
	}

	void Update ()
	{
		FreashTime ();
	}

	public void ShowInfo (string info)
	{
		infoText.text = info;
		infoText_GameOver.text = info;
		UITween.ShowTween ("ShowInfo");
	}

	public void FreashGoodData (string info)
	{
		goodText.text = info;
	}

	void FreashTime ()
	{
		// Casts truncate toward zero, so a slightly negative timer such as -0.3 still reads
		// "00:00".
		int min = (int)(gameRule.time / 60);
		int second = (int)(gameRule.time - (min * 60));
		string Min = min.ToString ("00");
		string Second = second.ToString ("00");
		gameTimeText.text = Min + ":" + Second;
	}

	public void ShowReward (int reward)
	{
		Debug.Log ("Show Reward : " + reward + " --> Time " + Time.time, this.cashAnim.gameObject);
		this.cashAnimText.text = "+" + reward.ToString ();
		this.cashAnim.PlayAnim ();
		// The money is added after the animation finishes, not when it starts.
		DOVirtual.DelayedCall (cashAnim.animTime, () => { Main.Sington ().GetUserData ().money += reward; });
	}

	public void ShowChangetrailer ()
	{
		UITween.ShowTween ("ChangeTrailer");
	}

	/// <summary>
	/// Showing the unload button also stops and locks the vehicle. Hiding it leaves control locked
	/// until SetUnloadHide.
	/// </summary>
	public void ToggleUnLoader (bool flag)
	{
		this.unloadButton.gameObject.SetActive (flag);

		if (flag)
		{
			UITween.ShowTween ("UnloadTrailer");
			CarParkGameRule.single.userCar.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			CarParkGameRule.single.userCar.canControl = false;

		}
	}

	public void SetUnloadHide ()
	{
		UITween.HideTween ("UnloadTrailer");
		CarParkGameRule.single.userCar.canControl = true;
		if (CarParkGameRule.single.cameraList [CarParkGameRule.single.nowCameraIndex] == "FristCamera")
		{

			// Leaves the inside camera once control returns after unloading.
			CarParkGameRule.single.CameraNextChange ();
		}
	}

	public void ShowGoldReward (int reward)
	{
		Debug.Log ("Show Reward : " + reward + " --> Time " + Time.time, this.cashAnim.gameObject);
		this.goldAnimText.text = "+" + reward.ToString ();
		this.goldAnim.PlayAnim ();
		DOVirtual.DelayedCall (goldAnim.animTime, () => { Main.Sington ().GetUserData ().gold += reward; });
	}

	public  void ToggleRestartButton (bool flag)
	{
		restartButton.gameObject.SetActive (flag);
	}

	public void ToggleHideUi (bool flag)
	{
		for (int i = 0; i < hideUI.Length; i++)
		{
			hideUI [i].SetActive (flag);
		}
	}

	public void ToggleControlRoot(bool flag)
	{
		if(controlRoots != null)
		{
			controlRoots.gameObject.SetActive (flag);
		}
	}
}
