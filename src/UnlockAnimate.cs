/*
 * Restarts the Animator's shake state from its first frame on each call.
 */
using UnityEngine;

public class UnlockAnimate : MonoBehaviour
{
	public void shake ()
	{
		GetComponent<Animator> ().Play ("shake", -1, 0);
	}
}
