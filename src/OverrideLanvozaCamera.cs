using UnityEngine;

/// <summary>
/// The follow distance and height that suit this vehicle.
/// </summary>
public class OverrideLanvozaCamera : MonoBehaviour
{
	public float distance = 10;
	public float height = 5;

	public void OverrideTargetData (SmoothFollow follow)
	{
		follow.distance = distance;
		follow.height = height;
	}
}
