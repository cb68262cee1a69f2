using DG.Tweening;

public static class ChangeScene
{
	/// <summary>
	/// Loads the scene once the transition of time seconds is over.
	/// </summary>
	public static void StartChange (string scene, float time)
	{
		DOVirtual.DelayedCall (time, () => { Loading.LoadScene (scene); });
	}
}
