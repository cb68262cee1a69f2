/*
 * Remembers where the object starts in Awake, and SetBodyStartPosition snaps its position and
 * rotation back there.
 */
using UnityEngine;

public class Trailer : MonoBehaviour
{
	Vector3 startPosition;
	Quaternion startRotation;

	void Awake ()
	{
		startPosition = transform.position;
		startRotation = transform.rotation;
	}

	public void SetBodyStartPosition ()
	{
		transform.position = startPosition;
		transform.rotation = startRotation;
	}
}
