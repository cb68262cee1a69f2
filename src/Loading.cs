using UnityEngine;

public static class Loading
{
	/// <summary>
	/// Loads the scene; the loading screen names the transition shown while it loads.
	/// </summary>
	public static void LoadScene (string scene, string loadingScene = "Loading")
	{
		Application.LoadLevel (scene);
	}
}
