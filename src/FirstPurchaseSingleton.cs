using System;
using UnityEngine;

/// <summary>
/// The reward tip of the player's first purchase, shown once.
/// </summary>
public class FirstPurchaseSingleton
{
	public static FirstPurchaseSingleton instance = new FirstPurchaseSingleton ();

	public bool FirstPurchaseReward
	{
		get { return PlayerPrefs.GetInt ("FirstPurchaseReward") == 1; }
	}

	/// <summary>
	/// Setting it shows the first-purchase reward tip, then runs the action.
	/// </summary>
	public Action actionAfterFirstRewardTip
	{
		set
		{
			PlayerPrefs.SetInt ("FirstPurchaseReward", 1);
			InfoWindowsCtrl.AddInfo (null, "Thank you for your first purchase!", string.Empty, true, string.Empty);
			value ();
		}
	}
}
