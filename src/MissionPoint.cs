using UnityEngine;

/// <summary>
/// A bus stop. The user's car stops here, the passengers walk in through the door points, and
/// "BusPeopleGoInOver" is posted once all of them are in.
/// </summary>
public class MissionPoint : MonoBehaviour
{
	public DancePeople[] people;
	public Transform[] doorPoints;
	bool started;
	bool over;

	void OnTriggerEnter (Collider other)
	{
		if (started || other.gameObject != CarParkGameRule.single.userCar.gameObject)
			return;
		started = true;
		CarParkGameRule.single.userCar.canControl = false;
		CarParkGameRule.single.userCar.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		for (int i = 0; i < people.Length; i++)
		{
			people [i].WalkToTarget (doorPoints);
		}
	}

	void Update ()
	{
		if (!started || over)
			return;
		for (int i = 0; i < people.Length; i++)
		{
			if (people [i].gameObject.activeSelf)
				return;
		}
		over = true;
		NotificationCenter.DefaultCenter.PostNotification (this, "BusPeopleGoInOver");
	}
}
