using UnityEngine;

/// <summary>
/// Follows the target from behind. Each view is a child camera named after it, and only the
/// chosen one is on.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10;
	public float height = 5;

	public void ChangeCameraByName (string name)
	{
		foreach (Transform view in transform)
		{
			view.gameObject.SetActive (view.name == name);
		}
	}

	void Update ()
	{
		if (target == null)
			return;
		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.forward = target.position - transform.position;
	}
}
