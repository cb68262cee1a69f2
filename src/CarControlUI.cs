using UnityEngine;

/// <summary>
/// The on-screen driving controls; one layout per control type.
/// </summary>
public class CarControlUI : MonoBehaviour
{
	public GameObject[] layouts;

	public void ChangeCtrl (int type)
	{
		for (int i = 0; i < layouts.Length; i++)
		{
			layouts [i].SetActive (i == type);
		}
	}
}
