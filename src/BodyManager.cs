using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A body of a factory point. The user's ParkCube reaching it makes it the point's choice and
/// draws the rewards.
/// </summary>
public class BodyManager : MonoBehaviour
{
	public FactoryPoint parentFactPoint;
	public Trailer trailer;
	public GameObject spriteRender;
	public Text text;
	public int reward;

	public void ResetState ()
	{
		gameObject.SetActive (true);
		trailer.gameObject.SetActive (true);
		trailer.SetBodyStartPosition ();
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "ParkCube" && parentFactPoint.chooseBody == null)
		{
			parentFactPoint.chooseBody = this;
			parentFactPoint.RandomReward ();
		}
	}
}
