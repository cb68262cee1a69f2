using UnityEngine;

/// <summary>
/// Runs the factory points of X mode. Entering one readies it, and leaving it with a chosen body
/// pays that body's reward.
/// </summary>
public class XModeManager : MonoBehaviour
{
	public static XModeManager instance;
	public int loaderReward;
	FactoryPoint nowPoint;

	void Awake ()
	{
		instance = this;
	}

	public void EnterFactory (FactoryPoint point)
	{
		nowPoint = point;
		point.SetStart (true);
		point.camera.SetActive (true);
	}

	public void ExitFactory ()
	{
		if (nowPoint == null)
			return;
		nowPoint.camera.SetActive (false);
		if (nowPoint.chooseBody == null)
			return;
		loaderReward = nowPoint.chooseBody.reward;
		CarParkGameRule.single.GetXModeReward ();
		nowPoint.SetStart (true, true, true);
	}

	/// <summary>
	/// Puts the car back at the last entered point's start, and that point's chosen body back into
	/// its pool.
	/// </summary>
	public void InitialEnterPosition ()
	{
		if (nowPoint == null)
			return;
		if (nowPoint.chooseBody != null)
			nowPoint.SetReChooseState ();
		nowPoint.SetClearReward ();
		Transform car = CarParkGameRule.single.userCar.transform;
		car.position = nowPoint.initialPoint.transform.position;
		car.rotation = nowPoint.initialPoint.transform.rotation;
	}
}
