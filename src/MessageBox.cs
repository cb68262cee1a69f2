using System;

public static class MessageBox
{
	/// <summary>
	/// Shows the tip in the scene's message window.
	/// </summary>
	public static void ShowTip (string tip, string button, Action onButton)
	{
		InfoWindowsCtrl.AddInfo (null, tip, string.Empty, true, button);
	}
}
