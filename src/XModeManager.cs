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
	}

	public void ExitFactory ()
	{
		if (nowPoint == null || nowPoint.chooseBody == null)
			return;
		loaderReward = nowPoint.chooseBody.reward;
		CarParkGameRule.single.GetXModeReward ();
		nowPoint.SetStart (true, true, true);
	}

	public void InitialEnterPosition ()
	{
		Transform car = CarParkGameRule.single.userCar.transform;
		car.position = nowPoint.initialPoint.transform.position;
		car.rotation = nowPoint.initialPoint.transform.rotation;
	}
}
