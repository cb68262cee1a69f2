using UnityEngine;

/// <summary>
/// The car radio's display, on while the music plays.
/// </summary>
public class RadioUI : MonoBehaviour
{
	public void StartPlay ()
	{
		gameObject.SetActive (true);
	}

	public void StopPlay ()
	{
		gameObject.SetActive (false);
	}
}
