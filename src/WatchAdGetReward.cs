/*
 * Only holds a public Button reference and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchAdGetReward : MonoBehaviour
{
	public Button watchAdButton;
}
