using DG.Tweening;
using UnityEngine;

/// <summary>
/// Shows the reward popup for animTime seconds, also while the game is paused.
/// </summary>
public class GetRewardAnim : MonoBehaviour
{
	public float animTime = 1;

	public void PlayAnim ()
	{
		gameObject.SetActive (true);
		DOVirtual.DelayedCall (animTime, () => { gameObject.SetActive (false); });
	}
}
