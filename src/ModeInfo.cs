using UnityEngine;

/// <summary>
/// The PlayerPrefs keys of the game modes, and what they say: 1 is yes.
/// </summary>
public class ModeInfo
{
	static ModeInfo sington = new ModeInfo ();
	public string IsFreeMode = "IsFreeMode";
	public string IsXMode = "IsXMode";
	public string FreeModeIsUnLock = "FreeModeIsUnLock";
	public string XModeIsUnLock = "XModeIsUnLock";

	public static ModeInfo GetSington ()
	{
		return sington;
	}

	public bool IsInFreeMode ()
	{
		return PlayerPrefs.GetInt (IsFreeMode) == 1;
	}

	public bool IsInXMode ()
	{
		return PlayerPrefs.GetInt (IsXMode) == 1;
	}

	public bool UnlockFreeMode ()
	{
		return PlayerPrefs.GetInt (FreeModeIsUnLock) == 1;
	}

	public bool UnlockXMode ()
	{
		return PlayerPrefs.GetInt (XModeIsUnLock) == 1;
	}
}
