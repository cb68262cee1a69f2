using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's message window. Info and message boxes show their text in it.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
	public GameObject window;
	public Text infoText;

	public static void AddNoAd ()
	{
		AddInfo (null, "No video available now, please try again later", string.Empty, true, string.Empty);
	}

	public static void AddInfo (GameObject sender, string info, string title, bool showClose, string button)
	{
		InfoWindowsCtrl ctrl = FindObjectOfType<InfoWindowsCtrl> ();
		ctrl.infoText.text = info;
		ctrl.window.SetActive (true);
	}
}
