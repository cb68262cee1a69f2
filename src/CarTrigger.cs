using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// When the user's car drives in, posts its notifications (for example "OutSide" at the road's
/// edge) and runs the event wired to it.
/// </summary>
public class CarTrigger : MonoBehaviour
{
	public string[] notifications = new string[0];
	public UnityEvent onCarEnter = new UnityEvent ();

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject != CarParkGameRule.single.userCar.gameObject)
			return;
		for (int i = 0; i < notifications.Length; i++)
		{
			NotificationCenter.DefaultCenter.PostNotification (this, notifications [i]);
		}
		onCarEnter.Invoke ();
	}
}
