using System.Linq;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A UI panel that is shown and hidden by the name of its object. Hiding waits for the tween.
/// </summary>
public class UITween : MonoBehaviour
{
	public float tweenTime = 0.3f;
	bool hiding;

	public static void ShowTween (string name, bool restart = false)
	{
		foreach (UITween tween in Panels (name))
		{
			tween.hiding = false;
			tween.gameObject.SetActive (true);
		}
	}

	public static void HideTween (string name)
	{
		foreach (UITween tween in Panels (name))
		{
			UITween panel = tween;
			panel.hiding = true;
			DOVirtual.DelayedCall (panel.tweenTime, () => { if (panel.hiding) panel.gameObject.SetActive (false); });
		}
	}

	public static void SetTweenHide (string name)
	{
		foreach (UITween tween in Panels (name))
		{
			tween.hiding = false;
			tween.gameObject.SetActive (false);
		}
	}

	static UITween[] Panels (string name)
	{
		return Resources.FindObjectsOfTypeAll<UITween> ().Where (t => t.name == name).ToArray ();
	}
}
