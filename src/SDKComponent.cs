using UnityEngine;

/// <summary>
/// Base of the scripts that the SDK calls back when a reward ad is watched or a purchase succeeds.
/// </summary>
public class SDKComponent : MonoBehaviour
{
	public virtual void OnRewardAdCompleted ()
	{
	}

	public virtual void BuySucceeded ()
	{
	}
}
